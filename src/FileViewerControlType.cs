namespace DORREVEX.DF.Presentation.ViewControl
{
	public enum FileViewerControlType
	{
		/// <summary>
		/// These are the modes a file viewer pane can show.
		/// </summary>
		Detail,
		Hex,
		Preview,
		Text
	}
}
