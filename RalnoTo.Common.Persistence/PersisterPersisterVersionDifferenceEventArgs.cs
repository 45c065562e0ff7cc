/*
 * Declares the handler signature: a source object plus PersisterVersionDifferenceEventArgs.
 */
namespace RalnoTo.Common.Persistence
{
    public delegate void PersisterVersionDifferenceEventHandler(object source, PersisterVersionDifferenceEventArgs e);
}
