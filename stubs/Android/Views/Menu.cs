// Stand-in for Android menus and PopupMenu: items loaded from the app's Resources/menu/*.xml.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;

namespace Android.Views
{
    public interface IMenuItem
    {
        int ItemId { get; }
        IMenuItem SetVisible(bool visible);
        IMenuItem SetTitle(string title);
    }
    public interface IMenu
    {
        IMenuItem FindItem(int id);
    }

    public partial class MenuItem : Java.Lang.Object, IMenuItem
    {
        public MenuItem(int id, string title) { ItemId = id; Title = title; }
        public int ItemId { get; }
        public string Title { get; set; }
        public bool IsVisible { get; set; } = true;
        /// <summary>The item whose submenu holds this one: shown only while that item is.</summary>
        public MenuItem ParentItem { get; set; }
        public IMenuItem SetVisible(bool visible) { IsVisible = visible; return this; }
        public IMenuItem SetTitle(string title) { Title = title; return this; }
        public override string ToString() => Title;
    }

    public partial class Menu : Java.Lang.Object, IMenu
    {
        public readonly List<MenuItem> Items = new List<MenuItem>();
        public IMenuItem FindItem(int id) => Items.FirstOrDefault(i => i.ItemId == id);
        public IMenuItem GetItem(int index) => Items[index];
        /// <summary>
        /// The group id and order are ignored, so items stay in the order they were added; Android
        /// sorts menu items by their order value.
        /// </summary>
        public IMenuItem Add(int groupId, int itemId, int order, string title) { var m = new MenuItem(itemId, title); Items.Add(m); return m; }
        public IEnumerable<MenuItem> Visible => Items.Where(i => i.IsVisible && (i.ParentItem == null || i.ParentItem.IsVisible));
    }

    public partial class MenuInflater : Java.Lang.Object
    {
        readonly Context context;
        public MenuInflater(Context context) { this.context = context; }
        /// <summary>
        /// The inflater's context plays no part: every menu resource goes through Host.Inflater
        /// into the given Menu, which must be this stub's Menu class or the cast throws.
        /// </summary>
        public void Inflate(int menuRes, IMenu menu) => Host.Inflater.InflateMenu(menuRes, (Menu)menu);
    }
}

namespace Android.Widget
{
    public partial class PopupMenu : Java.Lang.Object
    {
        public PopupMenu(Context context, Android.Views.View anchor) { Context = context; Anchor = anchor; }
        public Context Context { get; }
        public Android.Views.View Anchor { get; }
        readonly Android.Views.Menu menu = new Android.Views.Menu();
        public Android.Views.IMenu Menu => menu;
        public Android.Views.MenuInflater MenuInflater => new Android.Views.MenuInflater(Context);
        public void Inflate(int menuRes) => Host.Inflater.InflateMenu(menuRes, menu);
        public event EventHandler<MenuItemClickEventArgs> MenuItemClick;
        public void SetOnMenuItemClickListener(IOnMenuItemClickListener l) => listener = l;
        IOnMenuItemClickListener listener;
        public void Show() => Host.Phone.Current?.ShowMenu(this);
        public void Dismiss() => Host.Phone.Current?.CloseMenu(this);
        public IEnumerable<Android.Views.MenuItem> VisibleItems => menu.Visible;
        public void Choose(Android.Views.MenuItem item)
        {
            Dismiss();
            listener?.OnMenuItemClick(item);
            MenuItemClick?.Invoke(this, new MenuItemClickEventArgs(true, item));
        }
        public partial class MenuItemClickEventArgs : EventArgs { public MenuItemClickEventArgs(bool handled, Android.Views.IMenuItem item) { Handled = handled; Item = item; } public bool Handled { get; set; } public Android.Views.IMenuItem Item { get; } }
        public interface IOnMenuItemClickListener { bool OnMenuItemClick(Android.Views.IMenuItem item); }
    }
}

namespace AndroidX.AppCompat.Widget
{
    public partial class PopupMenu : Android.Widget.PopupMenu
    {
        public PopupMenu(Context context, Android.Views.View anchor) : base(context, anchor) { }
    }
}
