/*
 * Combinable viewer message options; Open is zero, meaning no other flag is set.
 */
using System;

namespace DORREVEX.DF.Presentation.ViewControl
{
	[Flags]
	public enum FileViewerMessageBehavior
	{
		Open = 0,
		OpenModuleLastMessage = 1,
		ActiveModuleLayoutPanel = 2,
		ChangeToNoneView = 4
	}
}
