using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Forms.Application
{
    /// <summary>
    /// The system (window) menu of a form, with commands added to it. Where the Win32 system menu exists, each command
    /// is appended to it; where it does not (Mono's managed Windows Forms), the commands are only kept in
    /// <see cref="Items"/>. Either way, a WM_SYSCOMMAND message for the form that carries a command's identifier
    /// performs the command.
    /// </summary>
    internal sealed class SystemMenu
    {
        /// <summary>
        /// A command of the menu: its identifier (as WM_SYSCOMMAND carries it), its text and its action.
        /// </summary>
        internal sealed class Item
        {
            public Item(int id, [NotNull] string text, [NotNull] Action action)
            {
                Id = id;
                Text = text;
                Action = action;
            }

            public int Id { get; }

            [NotNull]
            public string Text { get; }

            [NotNull]
            public Action Action { get; }
        }

        public SystemMenu([NotNull] Form form)
        {
            _form = form;
            try
            {
                _menuHandle = GetSystemMenu(form.Handle, false);
            }
            catch (Exception exception) when (exception is DllNotFoundException || exception is EntryPointNotFoundException)
            {
                _menuHandle = IntPtr.Zero;
            }
        }

        /// <summary>
        /// The commands added, in the order they were added.
        /// </summary>
        [NotNull, ItemNotNull]
        public IReadOnlyList<Item> Items => _items;

        /// <summary>
        /// Adds a command to the end of the menu, after a separator when <paramref name="separatorBefore"/> is
        /// <see langword="true"/>.
        /// </summary>
        public void AddCommand([NotNull] string text, [NotNull] Action action, bool separatorBefore)
        {
            // The system's own commands (SC_*) are 0xF000 and above, and the low four bits of the identifier are
            // the system's; the identifiers here step by 16 below that range.
            var item = new Item(FirstCommandId + 16 * _items.Count, text, action);
            _items.Add(item);
            if (_menuHandle == IntPtr.Zero)
                return;
            if (separatorBefore)
                AppendMenu(_menuHandle, MF_SEPARATOR, IntPtr.Zero, null);
            AppendMenu(_menuHandle, MF_STRING, (IntPtr)item.Id, text);
        }

        /// <summary>
        /// Performs the command that a WM_SYSCOMMAND message for the form names. Returns <see langword="true"/> when
        /// the message was such a command (it is then handled), <see langword="false"/> for any other message.
        /// </summary>
        public bool HandleMessage(ref Message m)
        {
            if (m.Msg != WM_SYSCOMMAND || _form.IsDisposed || m.HWnd != _form.Handle)
                return false;
            var id = (int)((long)m.WParam & 0xFFF0);
            var item = _items.Find(i => i.Id == id);
            if (item == null)
                return false;
            item.Action();
            return true;
        }

        private const int WM_SYSCOMMAND = 0x0112;
        private const int MF_STRING = 0x0000;
        private const int MF_SEPARATOR = 0x0800;
        private const int FirstCommandId = 0x1000;

        [NotNull]
        private readonly Form _form;

        private readonly IntPtr _menuHandle;

        [NotNull, ItemNotNull]
        private readonly List<Item> _items = new List<Item>();

        [DllImport("user32.dll")]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern bool AppendMenu(IntPtr hMenu, int uFlags, IntPtr uIDNewItem, string lpNewItem);
    }
}
