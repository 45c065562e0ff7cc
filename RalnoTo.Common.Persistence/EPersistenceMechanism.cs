/*
 * Lists the persistence formats; XML, valued 1, is the only member.
 */
namespace RalnoTo.Common.Persistence
{
	public enum EPersistenceMechanism
    {
        XML = 1,
    }
}
