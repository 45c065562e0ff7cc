/*
 * Requires each persistable object to carry a Version string, tagged as the XML attribute
 * "version".
 */
using System;
using RalnoTo.Common.Persistence.Attribute.Xml;

namespace RalnoTo.Common.Persistence
{
    public interface IPersistable
    {
        #region Properties

        [XmlAttribute("version")]
        string Version { get; set; }

        #endregion//Properties
    } // end interface
}
