namespace DORREVEX.DF.Presentation.ViewControl
{
	public enum ParameterType
	{
		/// <summary>
		/// This lists the kinds of input a viewer can be given.
		/// </summary>
		FileX,
		Stream,
		FilePath,
		HighlightFilePath
	}
}
