namespace RalnoTo.Questor.Domain.Opex
{
    /// <summary>
    /// Static class containing keys and names of particular models.
    /// </summary>
    public static class OpexStructure
    {
        /// <summary>
        /// Root node key of every <see cref="OpexStructure"/>
        /// </summary>
        public const string RootKey = "OPEX";

        /// <summary>
        /// Root node name of every <see cref="OpexStructure"/>
        /// </summary>
        public const string RootName = "OPEX";

        /// <summary>
        /// <see cref="OpexStructure"/> for LNG Liquefaction Onshore Questor models
        /// </summary>
        public static class LngLiqOnshore
        {
            /// <summary>
            /// Root node key of LNG Liquefaction Onshore <see cref="OpexStructure"/>
            /// </summary>
            public const string RootKey = "LngLiqOnshore";

            /// <summary>
            /// Root node name of LNG Liquefaction Onshore <see cref="OpexStructure"/>
            /// </summary>
            public const string RootName = "LNG liquefaction";
        }

        /// <summary>
        /// <see cref="OpexStructure"/> for LNG Regasification Onshore Questor models
        /// </summary>
        public static class LngRegasOnshore
        {
            /// <summary>
            /// Root node key of LNG Regasification Onshore <see cref="OpexStructure"/>
            /// </summary>
            public const string RootKey = "LngRegasOnshore";

            /// <summary>
            /// Root node name of LNG Regasification Onshore <see cref="OpexStructure"/>
            /// </summary>
            public const string RootName = "LNG regasification";
        }

        /// <summary>
        /// <see cref="OpexStructure"/> for Offshore Questor models
        /// </summary>
        public static class Offshore
        {
            /// <summary>
            /// Root node key of Offshore <see cref="OpexStructure"/>
            /// </summary>
            public const string RootKey = "Offshore";

            /// <summary>
            /// Root node name of Offshore <see cref="OpexStructure"/>
            /// </summary>
            public const string RootName = "Offshore";
        }

        /// <summary>
        /// <see cref="OpexStructure"/> for Onshore Questor models
        /// </summary>
        public static class Onshore
        {
            /// <summary>
            /// Root node key of Onshore <see cref="OpexStructure"/>
            /// </summary>
            public const string RootKey = "Onshore";

            /// <summary>
            /// Root node name of Onshore <see cref="OpexStructure"/>
            /// </summary>
            public const string RootName = "Onshore";
        }
    }
}
