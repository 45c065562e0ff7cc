/*
 * Holds per-cell state for an opex node, where a non-null Formula marks the cell locked. Unlock
 * clears both the formula and the user comment.
 */
using RalnoTo.Questor.Core;
namespace RalnoTo.Questor.Domain.Opex
{
	public class OpexCellData : IUserComment
	{
		public OpexNode Node { get; private set; }

		public string Formula { get; private set; }

		public bool IsLocked => Formula != null;

		public UserComment UserComment { get; set; }
		public OpexCellData(OpexNode node)
		{
			Node = node;
		}

		public void Lock(string formula)
		{
			Formula = formula;
		}

		public void Unlock()
		{
			Formula = null;
			UserComment = null;
		}

		public void SetUserComment(UserComment userComment)
		{
			UserComment = userComment;
		}

		public void DeleteUserComment()
		{
			UserComment = null;
		}
	}
}
