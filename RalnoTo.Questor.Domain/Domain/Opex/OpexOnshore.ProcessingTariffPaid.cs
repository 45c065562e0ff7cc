using System;
using RalnoTo.Questor.Domain.Concept.OnshoreSelector;

namespace RalnoTo.Questor.Domain.Opex
{
    /// <summary>
    /// Calculates Opex cost for onshore platform.
    /// </summary>
    public sealed partial class OpexOnshore : OpexBase
    {
        /// <summary>
        /// Evaluate if the prior processor has been paid to process the incoming stream
        /// </summary>
        /// <param name="StreamType">Oil or Gas</param>
        /// <returns>True if the prior activity has already been paid. Otherwise, false</returns>
        private Boolean ProcessingTariffPaid(String StreamType)
        {
            bool PTPaid = false;
            // A stream counts only when it matches the field type: oil on an oil field, gas on a
            // gas field; any other pairing leaves the tariff unpaid.
            bool ValidPair = ((StreamType == OILSTREAM && _OilField) || (StreamType == GASSTREAM && !_OilField));
            // The concept is read even when the pair is invalid, so a missing ConceptID still
            // surfaces here.
            OnshoreConcept Concept = (OnshoreConcept)(_profile.Properties["ConceptID"].ToInt());
            if (ValidPair)
            {
                // Of the concepts, only these three landfall or trans-shipment hubs mean the
                // tariff was already paid upstream.
                if ((Concept == OnshoreConcept.GasSurfaceLandfall) || (Concept == OnshoreConcept.HubOilTransShipment) || (Concept == OnshoreConcept.HubOilAndGasLandfall))
                {
                    PTPaid = true;
                }
            }
            return PTPaid;
        }
    }
}
