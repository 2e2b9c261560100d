using System;
using UnityEngine;
using UnityEngine.UI;

namespace AddComponent
{
    /// <summary>
    /// A row a Grid creates. Setting Index hooks the row's button so a click reports the row to
    /// onSelected, which Grid sets just before.
    /// </summary>
    public abstract class ListItemBase : MonoBehaviour
    {
        public Action<ListItemBase> onSelected;

        private int index;

        public int Index
        {
            get { return index; }
            set
            {
                index = value;
                Button button = GetComponentInChildren<Button>();
                if (button != null)
                {
                    // Removed first, so a row given a new index keeps one listener.
                    button.onClick.RemoveListener(Select);
                    button.onClick.AddListener(Select);
                }
            }
        }

        public void Select()
        {
            if (onSelected != null)
            {
                onSelected(this);
            }
        }

        /// <summary>
        /// Redraws the row from the data it last showed.
        /// </summary>
        public abstract void Refresh();
    }
}
