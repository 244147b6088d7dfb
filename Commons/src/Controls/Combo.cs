/*
 * A ComboBox that keeps a list of ComboItem records beside its displayed Items, so that a selected
 * index can be turned back into that record's Id, Key or Title. AddItem, AddItems, RemoveItem and
 * Clear each change both lists at the same position. ShowId decides whether each display string is
 * prefixed with the item's Id in brackets. The SelectedId and SelectedKey setters search the
 * records and move SelectedIndex to the first match.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Commons.Controls
{
    public class Combo : ComboBox
    {
        /// <summary>
        /// ComboItems[i] describes the entry shown at Items[i]. The Selected* properties read this
        /// list by SelectedIndex, so changing Items without also changing this list would make them
        /// return the wrong record.
        /// </summary>
        public List<ComboItem> ComboItems = new List<ComboItem>();
        /// <summary>
        /// Returned by SelectedId when nothing is selected. It is -1 unless
        /// ReturnValueIfNotSelected changes it.
        /// </summary>
        private long _defaultReturnValue = -1;
        private bool _ShowId = false;
        private System.ComponentModel.IContainer components = null;

        public Combo()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Only the first entry with a matching Id is removed, and later duplicates stay. If no
        /// entry matches, both lists are left unchanged.
        /// </summary>
        public void RemoveItem(long Id)
        {
            for (int i = 0; i < ComboItems.Count; i++)
            {
                if (ComboItems[i].Id == Id)
                {
                    Items.RemoveAt(i);
                    ComboItems.RemoveAt(i);
                    return;
                }
            }
        }
        public long SelectedId
        {
            get
            {
                // SelectedIndex is -1 when nothing is selected, so the fallback is returned
                // instead of indexing the list.
                if (this.SelectedIndex == -1)
                    return _defaultReturnValue;
                else
                    return ComboItems[this.SelectedIndex].Id;
            }
            set
            {
                // Selection is cleared first, so an Id with no match leaves nothing selected. For
                // example, with Ids 5 and 7, setting 9 leaves SelectedIndex at -1.
                this.SelectedIndex = -1;
                for (int i = 0; i < ComboItems.Count; i++)
                {
                    if (ComboItems[i].Id == value)
                    {
                        this.SelectedIndex = i;
                        return;
                    }
                }
            }
        }
        public string SelectedText
        {
            get
            {
                // Returns the selected record's Title, not the ComboBox's highlighted edit text.
                // It returns an empty string when nothing is selected.
                if (this.SelectedIndex == -1)
                    return "";
                else
                    return ComboItems[this.SelectedIndex].Title;
            }

        }
        public long ReturnValueIfNotSelected
        {
            get
            {
                return _defaultReturnValue;
            }
            set
            {
                _defaultReturnValue = value;
            }
        }
        public string SelectedKey
        {
            get
            {
                // Returns null when nothing is selected, unlike SelectedText, which returns an
                // empty string.
                if (this.SelectedIndex == -1)
                    return null;
                else
                    return ComboItems[this.SelectedIndex].Key;
            }
            set
            {
                // Uses the same reset-then-search as SelectedId, matching by calling Equals on
                // each stored Key.
                this.SelectedIndex = -1;
                for (int i = 0; i < ComboItems.Count; i++)
                {
                    if (ComboItems[i].Key.Equals(value))
                    {
                        this.SelectedIndex = i;
                        return;
                    }
                }
            }
        }
        public bool ShowId
        {
            get
            {
                return _ShowId;
            }
            set
            {
                // Rewrites every existing display string in place, so entries already in the list
                // switch format. For example, Id 12 with Title "Paris" shows as "[12]Paris" when
                // this is on, or as "Paris" when it is off.
                _ShowId = value;
                int Index = this.SelectedIndex;
                for (int i = 0; i < ComboItems.Count; i++)
                {
                    if (_ShowId)
                    {
                        Items[i] = "[" + ComboItems[i].Id + "]" + ComboItems[i].Title;
                    }
                    else
                    {
                        Items[i] = ComboItems[i].Title;
                    }
                }
            }
        }

        /// <summary>
        /// Items are appended in list order and formatted with the ShowId value in force at the
        /// moment they are added.
        /// </summary>
        public void AddItems(List<ComboItem> items)
        {
            foreach (ComboItem itm in items)
            {
                ComboItems.Add(itm);
                if (_ShowId)
                {
                    Items.Add("[" + itm.Id + "]" + itm.Title);
                }
                else
                {
                    Items.Add(itm.Title);
                }
            }
        }
        public void AddItem(ComboItem item)
        {
            ComboItems.Add(item);
            if (_ShowId)
            {
                Items.Add("[" + item.Id + "]" + item.Title);
            }
            else
            {
                Items.Add(item.Title);
            }
        }

        public void Clear()
        {
            ComboItems.Clear();
            // Both lists are emptied together so they stay aligned for later adds.
            Items.Clear();
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        }
        #endregion

    }
    /// <summary>
    /// A record behind one combo entry. Each constructor sets only some of the fields, so an unset
    /// Id stays 0 and an unset Key stays null.
    /// </summary>
    public class ComboItem
    {
        public string Title;
        public string Key;
        public long Id = 0;

        public ComboItem(long Id, string Title)
        {
            this.Id = Id;
            this.Title = Title;
        }
        public ComboItem(string Key, string Title)
        {
            this.Key = Key;
            this.Title = Title;
        }
        public ComboItem(long Id, string Key, string Title)
        {
            this.Id = Id;
            this.Key = Key;
            this.Title = Title;
        }

    }
}
