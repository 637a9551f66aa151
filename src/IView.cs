/*
 * Contract for views tied to a Case, which callers may read or replace.
 */
using DORREVEX.DF.Domain;

namespace DORREVEX.DF.Presentation.ViewControl
{
	public interface IView
	{
		Case Case { get; set; }
	}
}
