/*
 * Extends IView with what a grid-style view control needs: item and column sources, a distinct
 * flag, the owning tree, multi-view and module token, and a way to sync the selected object.
 */
using System.Collections;
using System.Collections.Generic;
using DORREVEX.XDD.Control;

namespace DORREVEX.DF.Presentation.ViewControl
{
	public interface IViewControl : IView
	{
		IEnumerable ItemsSource { get; set; }

		bool IsDistinct { get; set; }

		IEnumerable<IGridViewColumn> ColumnsSource { get; set; }

		object ItemsSourceOwner { get; set; }

		DORREVEX.XDD.Control.TreeView OwnerTreeView { get; set; }

		MultiView OwnerMultiView { get; set; }

		string OwnerModuleToken { get; set; }

		void SetSyncSelected(object obj);
	}
}
