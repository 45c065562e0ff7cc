using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// The field-level data of an onshore project: the terrain, the site's elevation, the
    /// reservoir's size and the distance to the delivery point.
    /// </summary>
    internal class frmProjectDefaultsOnshore : frmProjectDefaults
    {
        public frmProjectDefaultsOnshore(QFieldDevProject project)
            : base(project, "Field level data",
                   "Terrain", "Terrain",
                   "Elevation", "Elevation",
                   "ResLength", "Reservoir length",
                   "ResWidth", "Reservoir width",
                   "PrimaryDistanceToDP", "Distance to delivery point")
        {
        }
    }
}
