/*
 * Names four file viewer control kinds; members take implicit values zero to three.
 */
namespace DORREVEX.DF.Presentation.ViewControl
{
	public enum FileViewerControlType
	{
		Detail,
		Hex,
		Preview,
		Text
	}
}
