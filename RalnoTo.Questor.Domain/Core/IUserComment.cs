namespace RalnoTo.Questor.Core
{
	/// <summary>
	/// Something the user may attach a comment to.
	/// </summary>
	public interface IUserComment
	{
		UserComment UserComment { get; set; }
	}
}
