using System;

namespace TurnoffMaster
{
	/// <summary>
	/// The state that frmMain and frmWarning share: whether the warning is open, and whether the user
	/// asked from it to cancel the operation.
	/// </summary>
	public static class Utilities
	{
		#region "Members"
		public static bool IsWarningVisible;
		public static bool IsOperationCancelled;
		#endregion
	}
}
