using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security.Permissions;
using System.Windows.Forms;

namespace ObleTra.Controls.ComboBox
{
	using EventArgs = System.EventArgs;
	/// <summary>Combination of a combobox and listview</summary>
	[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
	[ToolboxItem(true)]
	public class ListViewComboBox : System.Windows.Forms.ComboBox
	{
		#region Variables

		/// <summary>Control that holds on to the embedded control(s)</summary>
		private readonly ToolStripControlHost _controlHost;

		/// <summary>Holds value for "DropDown" property</summary>
		private ToolStripDropDown _dropDown;

		/// <summary>Holds value for "SearchBox" property</summary>
		private ToolStripTextBox _searchBox;

		/// <summary>Holds value for "ToolTip" property</summary>
		private ToolTip _toolTip;

		/// <summary>Holds value for "Dropped" property</summary>
		private bool _dropped;

		/// <summary>Determines if the items have been sized</summary>
		private bool _autoSized;

		#endregion

		#region Constructor

		/// <summary>Initializes a new instance of the ListViewComboBox class</summary>
		public ListViewComboBox()
		{
			// The list shows one column in details view with no header, so the column width alone
			// decides the dropdown width.
			ListView view = new ListView();
			view.Columns.Add("Productos");
			view.HeaderStyle = ColumnHeaderStyle.None;
			view.BorderStyle = BorderStyle.None;
			view.View = View.Details;
			view.MultiSelect = false;
			view.FullRowSelect = true;
			view.HideSelection = false;
			view.ShowGroups = true;
			view.ShowItemToolTips = false;
			// Set up the events
			view.DoubleClick += new EventHandler(ListView_DoubleClick);
			view.ItemMouseHover += new ListViewItemMouseHoverEventHandler(ListView_ItemMouseHover);

			// Add the ListView to the dropdown
			DropDownHeight = 300;

			// AutoSize is off so ShowDropDown can set the host width and height directly each time
			// the dropdown opens.
			_controlHost = new ToolStripControlHost(view);
			_controlHost.AutoSize = false;

			// Setup the tooltiop
			_toolTip = new ToolTip();

			// Setup the search textbox
			_searchBox = new ToolStripTextBox();
			_searchBox.BorderStyle = BorderStyle.FixedSingle;
			_searchBox.Dock = DockStyle.Fill;
			_searchBox.Text = "Search";
			// The control width at construction time, before any layout has been applied.
			_searchBox.Width = this.Width;
			_searchBox.TextChanged += new EventHandler(SearchBox_TextChanged);
			_searchBox.LostFocus += new EventHandler(SearchBox_LostFocus);
			_searchBox.GotFocus += new EventHandler(SearchBox_GotFocus);

			// Create the dropdown and add the ListView and search textbox
			_dropDown = new ToolStripDropDown();
			_dropDown.DropShadowEnabled = false;
			_dropDown.Items.Add(_searchBox);
			_dropDown.Items.Add(_controlHost);

		}

		#endregion

		#region Events

		/// <summary>Occurs when user double clicks on an item</summary>
		private void ListView_DoubleClick(object sender, EventArgs e)
		{
			if (sender is ListView)
			{
				ListView lv = (ListView)sender;
				// Clearing the data source first lets DataSource be replaced by a one-item list,
				// so the combo text always shows just the picked item.
				DataSource = null;
				if (lv.SelectedItems.Count > 0)
				{
					IList<ListViewItem> items = new List<ListViewItem>(1);
					items.Add(lv.SelectedItems[0]);
					DataSource = items;
					DisplayMember = "Text";
					// Tag carries the picked item's Tag so callers can read the underlying value
					// without the ListView.
					Tag = lv.SelectedItems[0].Tag;
					SelectedIndex = 0;
				}
				// The dropdown closes even when nothing was selected, leaving DataSource null.
				HideDropDown();
			}
		}

		/// <summary>Occurs when the mouse moves over an item</summary>
		private void ListView_ItemMouseHover(object sender, ListViewItemMouseHoverEventArgs e)
		{
			// Items without their own tooltip fall back to showing their text.
			if (!String.IsNullOrEmpty(e.Item.ToolTipText))
			{
				_toolTip.SetToolTip(InnerControl, e.Item.ToolTipText);
			}
			else
			{
				_toolTip.SetToolTip(InnerControl, e.Item.Text);
			}
		}

		/// <summary>Occurs when the search box gets focus</summary>
		private void SearchBox_GotFocus(object sender, EventArgs e)
		{
			// Clearing on focus removes the "Search" placeholder, so typing starts from empty.
			_searchBox.Clear();
		}

		/// <summary>Occurs when the search box loses focus</summary>
		private void SearchBox_LostFocus(object sender, EventArgs e)
		{
			_searchBox.Text = "Search";
		}

		/// <summary>Occurs when the text in the search box changes</summary>
		private void SearchBox_TextChanged(object sender, EventArgs e)
		{
			// FindItemWithText matches by prefix; when no item matches, the current selection is
			// left as it is.
			ListViewItem item = InnerControl.FindItemWithText(_searchBox.Text);
			if (item != null)
			{
				InnerControl.SelectedItems.Clear();
				InnerControl.EnsureVisible(item.Index);
				item.Selected = true;
				item.Focused = true;
				// Moving focus into the list lets arrow keys and Enter act on the match.
				InnerControl.Select();
			}
		}

		#endregion

		#region Public members

		/// <summary>Gets a collection that contains all items in the ListView control.</summary>
		public ListView.ListViewItemCollection Items
		{
			get
			{
				return InnerControl.Items;
			}
		}

		/// <summary>Gets the collection containing a ListView control's groups.</summary>
		public ListViewGroupCollection Groups
		{
			get
			{
				return InnerControl.Groups;
			}
		}

		/// <summary>Gets the selected item in the list</summary>
		public ListViewItem SelectedItem
		{
			get
			{
				if (InnerControl.SelectedItems.Count > 0)
				{
					return InnerControl.SelectedItems[0];
				}
				return null;
			}
		}

		/// <summary>Gets the selected item in the list as its value.</summary>
		public object SelectedValue
		{
			get
			{
				// This returns the ListViewItem itself, not its Tag; the stored value is in Tag.
				return SelectedItem;
			}
		}

		/// <summary>Gets the text on the selected item</summary>
		public string SelectedText
		{
			get
			{
				if (SelectedItem != null)
				{
					return SelectedItem.Text;
				}
				return null;
			}
		}

		/// <summary>Gets reference to the embedded ListView control</summary>
		protected ListView InnerControl
		{
			get
			{
				return _controlHost.Control as ListView;
			}
		}

		/// <summary>Automaticaly sizes all the items in the list</summary>
		public void AutoSizeItems()
		{
			AutoSizeInternal(InnerControl, false);
		}

		/// <summary>Sets a specific value in the collection</summary>
		public void SetValue(string value)
		{
			// When no item matches, nothing changes, including the current text and Tag.
			ListViewItem item = InnerControl.FindItemWithText(value);
			if (item != null)
			{
				item.Selected = true;
				IList<ListViewItem> items = new List<ListViewItem>(1);
				items.Add(item);
				DataSource = items;
				DisplayMember = "Text";
				Tag = item.Tag;
				SelectedIndex = 0;
			}
		}

		/// <summary>Shows the drop down</summary>
		public void ShowDropDown()
		{
			if (_dropDown != null)
			{
				// Auto size the width
				_controlHost.Width = DropDownWidth;
				// Width and height are applied again on every open because AutoSizeItems can
				// change DropDownWidth after construction.
				_controlHost.Height = DropDownHeight;

				// Search for the text in the text
				if (!String.IsNullOrEmpty(Text))
				{
					ListViewItem item = InnerControl.FindItemWithText(Text);
					if (item != null)
					{
						item.Selected = true;
						item.EnsureVisible();
					}
					else
					{
						if (InnerControl.SelectedItems.Count > 0)
						{
							InnerControl.SelectedItems.Clear();
						}
					}

				}

				// Show the drop down
				_dropDown.Show(this, 0, Height);
				// _dropped tracks visibility so the next dropdown notification in WndProc toggles
				// it closed.
				_controlHost.Focus();
				_dropped = true;
			}
		}

		/// <summary>Hides the drop down</summary>
		public void HideDropDown()
		{
			if (_dropDown != null)
			{
				_dropDown.Hide();
				_dropped = false;
			}
		}

		#endregion
		#region Overrides

		/// <summary>Window message procedure</summary>
		protected override void WndProc(ref Message m)
		{
			// Capture CBN_DROPDOWN notifications so we can intercept opening and close of the ComboBox
			if (m.Msg == 0x2111)
			{
				// Only notification code 7 is handled here; every other command message goes to
				// the base combo box.
				if (NativeMethods.HIWORD(m.WParam.ToInt32()) == 7)
				{
					// The handle is recreated and message 0x14F is sent so the native list does
					// not stay open over the custom dropdown.
					RecreateHandle();
					NativeMethods.SendMessage(Handle, 0x14F, 0, 0);
					// Perform auto size
					if (!_autoSized)
					{
						AutoSizeItems();
						_autoSized = true;
					}
					// Toggle the dropdown to close and open
					if (!_dropped)
					{
						ShowDropDown();
					}
					else
					{
						HideDropDown();
					}

					// Returning here keeps the base class from handling the notification a second
					// time.
					return;
				}
			}

			// Call the base WndProc to let it process the message
			base.WndProc(ref m);
		}

		/// <summary>Disposes the object</summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (_dropDown != null)
				{
					_dropDown.Dispose();
					_dropDown = null;
				}
			}
			// The tooltip is released even when disposing is false.
			if (_toolTip != null)
			{
				_toolTip.Dispose();
				_toolTip = null;
			}

			base.Dispose(disposing);
		}

		#endregion
		#region Private members

		/// <summary>Resizes the drop down list to fit the items</summary>
		private void AutoSizeInternal(ListView lv, bool adjustForVerticalScrollBar)
		{
			int contentWidth = 0;
			int headerWidth = 0;
			for (int i = 0; i < lv.Columns.Count; i++)
			{
				// Each column is sized to its content and then to its header, and the wider of the
				// two is kept; for example, content 120 and header 80 gives 120.
				lv.Columns[i].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
				contentWidth = lv.Columns[i].Width;
				lv.Columns[i].AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
				headerWidth = lv.Columns[i].Width;
				lv.Columns[i].Width = (headerWidth > contentWidth) ? headerWidth : contentWidth;
				// Adds 20 pixels of padding, so the 120 above gives a width of 140; with several
				// columns only the last one decides it.
				DropDownWidth = lv.Columns[i].Width+20;
				// The dropdown is never narrower than the combo box itself.
				if (DropDownWidth < this.Width)
				{
					DropDownWidth = this.Width;
				}
			}
		}

		#endregion
	}
	
}
