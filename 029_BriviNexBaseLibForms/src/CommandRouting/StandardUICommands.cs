using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Forms.CommandRouting
{
    /// <summary>
    /// Contains definitions of standard UI commands.
    /// </summary>
    [ComVisible(false)]
    public static class StandardUICommands
    {
        // File commands
        /// <summary>
        /// Command identifier for Create New File (File / New).
        /// </summary>
        public const string FileNew = "FileNew";
        /// <summary>
        /// Command identifier for Open File (File / Open).
        /// </summary>
        public const string FileOpen = "FileOpen";
        /// <summary>
        /// Command identifier for Close File (File / Close).
        /// </summary>
        public const string FileClose = "FileClose";
        /// <summary>
        /// Command identifier for Save File (File / Save).
        /// </summary>
        public const string FileSave = "FileSave";
        /// <summary>
        /// Command identifier for Save File Under Another Name (File / Save As).
        /// </summary>
        public const string FileSaveAs = "FileSaveAs";
        /// <summary>
        /// Command identifier for File Page Setup (File / Page Setup).
        /// </summary>
        public const string FilePageSetup = "FilePageSetup";
        /// <summary>
        /// Command identifier for File Print Setup (File / Print Setup).
        /// </summary>
        public const string FilePrintSetup = "FilePrintSetup";
        /// <summary>
        /// Command identifier for Print File (File / Print).
        /// </summary>
        public const string FilePrint = "FilePrint";
        /// <summary>
        /// Command identifier for Print Document Directly (File / Print).
        /// </summary>
        public const string FilePrintDirect = "FilePrintDirect";
        /// <summary>
        /// Command identifier for Print Preview File (File / Print Preview).
        /// </summary>
        public const string FilePrintPreview = "FilePrintPreview";
        /// <summary>
        /// Command identifier for Update File (File / Update).
        /// </summary>
        public const string FileUpdate = "FileUpdate";
        /// <summary>
        /// Command identifier for Save a Copy of File As (File / Save a Copy As).
        /// </summary>
        public const string FileSaveCopyAs = "FileSaveCopyAs";
        /// <summary>
        /// Command identifier for Send file via e-mail (File / Send)
        /// </summary>
        public const string FileSendMail = "FileSendMail";
        /// <summary>
        /// Command identifier for Create New Window (File / New Window).
        /// </summary>
        public const string FileNewFrame = "FileNewFrame";
        /// <summary>
        /// Command identifier for Recent File framework item (File / Recent File).
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Mru")]
        public const string FileMruFirst = "FileMruFirst";
        /// <summary>
        /// Command identifier for Recent File item (File / Recent File / item).
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Mru")]
        public const string FileMruFile1 = "FileMruFile1";
        /// <summary>
        /// Command identifier for Recent File item (File / Recent File / item).
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Mru")]
        public const string FileMruFile2 = "FileMruFile2";
        /// <summary>
        /// Command identifier for Recent File item (File / Recent File / item).
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Mru")]
        public const string FileMruFile3 = "FileMruFile3";
        /// <summary>
        /// Command identifier for Recent File item (File / Recent File / item).
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Mru")]
        public const string FileMruFile4 = "FileMruFile4";
        /// <summary>
        /// Command identifier for Recent File item (File / Recent File / item).
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Mru")]
        public const string FileMruFile5 = "FileMruFile5";
        /// <summary>
        /// Command identifier for Recent File item (File / Recent File / item).
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Mru")]
        public const string FileMruFile6 = "FileMruFile6";
        /// <summary>
        /// Command identifier for Recent File item (File / Recent File / item).
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Mru")]
        public const string FileMruFile7 = "FileMruFile7";
        /// <summary>
        /// Command identifier for Recent File item (File / Recent File / item).
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Mru")]
        public const string FileMruFile8 = "FileMruFile8";
        /// <summary>
        /// Command identifier for Recent File item (File / Recent File / item).
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Mru")]
        public const string FileMruFile9 = "FileMruFile9";
        /// <summary>
        /// Command identifier for Recent File item (File / Recent File / item).
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Mru")]
        public const string FileMruFile10 = "FileMruFile10";
        /// <summary>
        /// Command identifier for Recent File item (File / Recent File / item).
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Mru")]
        public const string FileMruFile11 = "FileMruFile11";
        /// <summary>
        /// Command identifier for Recent File item (File / Recent File / item).
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Mru")]
        public const string FileMruFile12 = "FileMruFile12";
        /// <summary>
        /// Command identifier for Recent File item (File / Recent File / item).
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Mru")]
        public const string FileMruFile13 = "FileMruFile13";
        /// <summary>
        /// Command identifier for Recent File item (File / Recent File / item).
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Mru")]
        public const string FileMruFile14 = "FileMruFile14";
        /// <summary>
        /// Command identifier for Recent File item (File / Recent File / item).
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Mru")]
        public const string FileMruFile15 = "FileMruFile15";
        /// <summary>
        /// Command identifier for Recent File item (File / Recent File / item).
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Mru")]
        public const string FileMruFile16 = "FileMruFile16";
        /// <summary>
        /// Command identifier for Recent File framework item (File / Recent File).
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Mru")]
        public const string FileMruLast = "FileMruLast";
        // Edit commands
        /// <summary>
        /// Command identifier for Delete (Edit / Delete).
        /// </summary>
        public const string EditClear = "EditClear";
        /// <summary>
        /// Command identifier for Delete All (Edit / Delete All).
        /// </summary>
        public const string EditClearAll = "EditClearAll";
        /// <summary>
        /// Command identifier for Copy (Edit / Copy).
        /// </summary>
        public const string EditCopy = "EditCopy";
        /// <summary>
        /// Command identifier for Cut (Edit / Cut).
        /// </summary>
        public const string EditCut = "EditCut";
        /// <summary>
        /// Command identifier for Find (Edit / Find).
        /// </summary>
        public const string EditFind = "EditFind";
        /// <summary>
        /// Command identifier for Paste (Edit / Paste).
        /// </summary>
        public const string EditPaste = "EditPaste";
        /// <summary>
        /// Command identifier for Paste As Link (Edit / Paste As Link).
        /// </summary>
        public const string EditPasteLink = "EditPasteLink";
        /// <summary>
        /// Command identifier for Paste Special (Edit / Paste Special).
        /// </summary>
        public const string EditPasteSpecial = "EditPasteSpecial";
        /// <summary>
        /// Command identifier for Repeat (Edit / Repeat).
        /// </summary>
        public const string EditRepeat = "EditRepeat";
        /// <summary>
        /// Command identifier for Replace (Edit / Replace).
        /// </summary>
        public const string EditReplace = "EditReplace";
        /// <summary>
        /// Command identifier for Select All (Edit / Select All).
        /// </summary>
        public const string EditSelectAll = "EditSelectAll";
        /// <summary>
        /// Command identifier for Undo (Edit / Undo).
        /// </summary>
        public const string EditUndo = "EditUndo";
        /// <summary>
        /// Command identifier for Redo (Edit / Redo).
        /// </summary>
        public const string EditRedo = "EditRedo";
        // Window commands
        /// <summary>
        /// Command identifier for Create New Window (Window / New Window)
        /// </summary>
        public const string WindowNew = "WindowNew";
        /// <summary>
        /// Command identifier for Arrange Icons (Window / Arrange Icons)
        /// </summary>
        public const string WindowArrange = "WindowArrange";
        /// <summary>
        /// Command identifier for Cascade Windows (Window / Cascade)
        /// </summary>
        public const string WindowCascade = "WindowCascade";
        /// <summary>
        /// Command identifier for Tile Windows (Window / Tile)
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Horz")]
        public const string WindowTileHorz = "WindowTileHorz";
        /// <summary>
        /// Command identifier for Tile Windows (Window / Tile)
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Vert")]
        public const string WindowTileVert = "WindowTileVert";
        /// <summary>
        /// Command identifier for Split Window (Window / Split)
        /// </summary>
        public const string WindowSplit = "WindowSplit";
        // Application level commands
        /// <summary>
        /// Command identifier for About Box (Help / About)
        /// </summary>
        public const string AppAbout = "AppAbout";
        /// <summary>
        /// Command identifier for Exit File (File / Exit).
        /// </summary>
        public const string AppExit = "AppExit";
        // Help commands
        /// <summary>
        /// Command identifier for Help Index (Help / Index)
        /// </summary>
        public const string HelpIndex = "HelpIndex";
        /// <summary>
        /// Command identifier for Help Finder (Help / Find)
        /// </summary>
        public const string HelpFinder = "HelpFinder";
        /// <summary>
        /// Command identifier for Using Help (Help / Using Help)
        /// </summary>
        public const string HelpUsing = "HelpUsing";
        /// <summary>
        /// Command identifier for Context Help (Shift-F1)
        /// </summary>
        public const string ContextHelp = "ContextHelp";
        /// <summary>
        /// Command identifier for Help (F1)
        /// </summary>
        public const string Help = "Help";
        /// <summary>
        /// Command identifier for Default Help
        /// </summary>
        public const string DefaultHelp = "DefaultHelp";
        // Control pane navigation commands
        /// <summary>
        /// Command identifier for Go to the next pane (F6)
        /// </summary>
        public const string NextPane = "NextPane";
        /// <summary>
        /// Command identifier for Go to the previous pane. (Shift-F6)
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Prev")]
        public const string PrevPane = "PrevPane";
        // Format commands
        /// <summary>
        /// Command identifier for Show the Font control panel (Format / Font).
        /// </summary>
        public const string FormatFont = "FormatFont";
        // OLE commands
        /// <summary>
        /// Command identifier for Insert OLE Object (Edit / Insert New Object).
        /// </summary>
        public const string OleInsertNew = "OleInsertNew";
        /// <summary>
        /// Command identifier for Edit OLE Links (Edit / Links).
        /// </summary>
        public const string OleEditLinks = "OleEditLinks";
        /// <summary>
        /// Command identifier for Conversion of OLE Objects (Edit / Convert).
        /// </summary>
        public const string OleEditConvert = "OleEditConvert";
        /// <summary>
        /// Command identifier for Change Icon for OLE Object (Edit / Change Icon).
        /// </summary>
        public const string OleEditChangeIcon = "OleEditChangeIcon";
        /// <summary>
        /// Command identifier for Properties for OLE Object (Edit / Properties).
        /// </summary>
        public const string OleEditProperties = "OleEditProperties";
        /// <summary>
        /// Command identifier for first OLE Verb (Edit / Object / MenuItem0).
        /// </summary>
        public const string OleVerbFirst = "OleVerbFirst";
        /// <summary>
        /// Command identifier for OLE Verb dynamic shell submenu (Edit / Object).
        /// </summary>
        public const string OleVerbPopup = "OleVerbPopup";
        // Print Preview commands
        /// <summary>
        /// Command identifier for Close Print Preview mode (File / Print / Preview / Close).
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Afx")]
        public const string AfxPreviewClose = "AfxPreviewClose";
        /// <summary>
        /// Command identifier for Preview Page 2 (File / Print / Preview / Pages).
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Num")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Afx")]
        public const string AfxPreviewNumPage = "AfxPreviewNumPage";
        /// <summary>
        /// Command identifier for Preview Next Page (File / Print / Preview / Next).
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Afx")]
        public const string AfxPreviewNext = "AfxPreviewNext";
        /// <summary>
        /// Command identifier for Preview Prev Page (File / Print / Preview / Prev).
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Afx")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Prev")]
        public const string AfxPreviewPrev = "AfxPreviewPrev";
        /// <summary>
        /// Command identifier for Preview Print (File / Print / Preview / Print).
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Afx")]
        public const string AfxPreviewPrint = "AfxPreviewPrint";
        /// <summary>
        /// Command identifier for Preview Zoom In (File / Print / Preview / Zoom In).
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Afx")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Zoomin")]
        public const string AfxPreviewZoomin = "AfxPreviewZoomin";
        /// <summary>
        /// Command identifier for Preview Zoom Out (File / Print / Preview / Zoom Out).
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Afx")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Zoomout")]
        public const string AfxPreviewZoomout = "AfxPreviewZoomout";
        // Application Look commands
        /// <summary>
        /// Command identifier for Show or Hide the Toolbar (View / Toolbars / name).
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "Toolbar")]
        public const string ViewToolbar = "ViewToolbar";
        /// <summary>
        /// Command identifier for Show or Hide the Status Bar (View / Status Bar).
        /// </summary>
        public const string ViewStatusBar = "ViewStatusBar";
        /// <summary>
        /// Command identifier for Show or Hide the Rebar (View / Rebar).
        /// </summary>
        public const string ViewRebar = "ViewRebar";
        /// <summary>
        /// Command identifier for Arrange icons Automatically (View / Autoarrange)
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Autoarrange")]
        public const string ViewAutoarrange = "ViewAutoarrange";
        /// <summary>
        /// Command identifier for Shows small icons in a view (View / Small Icons)
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Smallicon")]
        public const string ViewSmallicon = "ViewSmallicon";
        /// <summary>
        /// Command identifier for Shows large icons in a view (View / Large Icons)
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Largeicon")]
        public const string ViewLargeicon = "ViewLargeicon";
        /// <summary>
        /// Command identifier for Shows list view (View / List)
        /// </summary>
        public const string ViewList = "ViewList";
        /// <summary>
        /// Command identifier for Shows details view (View / Details)
        /// </summary>
        public const string ViewDetails = "ViewDetails";
        /// <summary>
        /// Command identifier for Shows items in lined-up position view (View / Line Up)
        /// </summary>
        public const string ViewLineup = "ViewLineup";
        /// <summary>
        /// Command identifier for Sorts view alphebetically (View / Name)
        /// </summary>
        public const string ViewByname = "ViewByname";
        /// <summary>
        /// Command identifier for Infolevel 1 - show minimum amount (no information, no button bars)
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Afx")]
        public const string AfxViewMinimum = "AfxViewMinimum";
        /// <summary>
        /// Command identifier for Infolevel 6 - show maximum amount (all information, button bars, tooltips)
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Afx")]
        public const string AfxViewMaximum = "AfxViewMaximum";
        /// <summary>
        /// Command identifier for Go to the First Record (Record / First Record).
        /// </summary>
        public const string RecordFirst = "RecordFirst";
        /// <summary>
        /// Command identifier for Go to the Last Record (Record / Last Record).
        /// </summary>
        public const string RecordLast = "RecordLast";
        /// <summary>
        /// Command identifier for Go to the Next Record (Record / Next Record).
        /// </summary>
        public const string RecordNext = "RecordNext";
        /// <summary>
        /// Command identifier for Go to the Previous Record (Record / Previous Record).
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Prev")]
        public const string RecordPrev = "RecordPrev";
    }
}
