/*
 * A typed list of toolbar buttons that records the owning ToolBar, given at construction, on each
 * button added or inserted through it.
 */
using System.Collections.Generic;

namespace Belvovik.WindowsMobile.Forms
{
    public class ToolBarButtonCollection: System.Collections.CollectionBase
    {
        ToolBar _toolBar;

        public ToolBarButton this[int index]
        {
            get { return (ToolBarButton)List[index]; }
            set { List[index] = value; }
        }

        public ToolBarButtonCollection(ToolBar toolBar)
	{
            _toolBar = toolBar;
	}

        public void Add(ToolBarButton toolBarButton)
        {
            // The owner is set before the button enters the list; the indexer setter and Remove do
            // not change it.
            toolBarButton.ToolBar = _toolBar;
            List.Add(toolBarButton);
        }

        public void Insert(int index, ToolBarButton toolBarButton)
        {
            toolBarButton.ToolBar = _toolBar;
            List.Insert(index, toolBarButton);
        }

        public void Remove(ToolBarButton toolBarButton)
        {
            List.Remove(toolBarButton);
        }
    }
}
