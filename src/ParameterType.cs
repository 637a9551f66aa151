/*
 * Names four parameter kinds, FileX through HighlightFilePath, valued zero to three.
 */
namespace DORREVEX.DF.Presentation.ViewControl
{
	public enum ParameterType
	{
		FileX,
		Stream,
		FilePath,
		HighlightFilePath
	}
}
