using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.CommandRouting
{
    /// <summary>
    /// Standard command names for command routing; the strings themselves are the identifiers, so
    /// renaming a value breaks any routing that uses it.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class StandardUICommands
    {
        /// <summary>
        /// Creates a new document.
        /// </summary>
        public const string FileNew = "FileNew";
        /// <summary>
        /// Display File Open dialog to get file name from user.
        /// </summary>
        public const string FileOpen = "FileOpen";
        /// <summary>
        /// Close currently open document.
        /// </summary>
        public const string FileClose = "FileClose";
        /// <summary>
        /// Save the current document using the same file name (without user interaction).
        /// </summary>
        public const string FileSave = "FileSave";
        /// <summary>
        /// Display File Save As dialog to get a new file name from the user.
        /// </summary>
        public const string FileSaveAs = "FileSaveAs";
        /// <summary>
        /// Display Page Setup dialog.
        /// </summary>
        public const string FilePageSetup = "FilePageSetup";
        /// <summary>
        /// Display Print Setup dialog.
        /// </summary>
        public const string FilePrintSetup = "FilePrintSetup";
        /// <summary>
        /// Display Print dialog.
        /// </summary>
        public const string FilePrint = "FilePrint";
        /// <summary>
        /// Print the active document using current print options. Presents no UI to the user.
        /// </summary>
        public const string FilePrintDirect = "FilePrintDirect";
        /// <summary>
        /// Display print preview for current file.
        /// </summary>
        public const string FilePrintPreview = "FilePrintPreview";
        /// <summary>
        /// Updates the current file.
        /// </summary>
        public const string FileUpdate = "FileUpdate";
        /// <summary>
        /// Saves a copy of the current file to a new file.
        /// </summary>
        public const string FileSaveCopyAs = "FileSaveCopyAs";
        /// <summary>
        /// Sends the current document or a link to the document as an email attachment.
        /// </summary>
        public const string FileSendMail = "FileSendMail";
        /// <summary>
        /// Display a new frame for the current document.
        /// </summary>
        public const string FileNewFrame = "FileNewFrame";
        /// <summary>
        /// Corresponds to the first item on the MRU files list.
        /// </summary>
        public const string FileMruFirst = "FileMruFirst";
        /// <summary>
        /// Numbered MRU slots run from 1 to 16, so slot n is "FileMruFile" followed by n.
        /// </summary>
        public const string FileMruFile1 = "FileMruFile1";
        public const string FileMruFile2 = "FileMruFile2";
        public const string FileMruFile3 = "FileMruFile3";
        public const string FileMruFile4 = "FileMruFile4";
        public const string FileMruFile5 = "FileMruFile5";
        public const string FileMruFile6 = "FileMruFile6";
        public const string FileMruFile7 = "FileMruFile7";
        public const string FileMruFile8 = "FileMruFile8";
        public const string FileMruFile9 = "FileMruFile9";
        public const string FileMruFile10 = "FileMruFile10";
        public const string FileMruFile11 = "FileMruFile11";
        public const string FileMruFile12 = "FileMruFile12";
        public const string FileMruFile13 = "FileMruFile13";
        public const string FileMruFile14 = "FileMruFile14";
        public const string FileMruFile15 = "FileMruFile15";
        /// <summary>
        /// Corresponds to the sixteenth item on the MRU files list.
        /// </summary>
        public const string FileMruFile16 = "FileMruFile16";
        /// <summary>
        /// Corresponds to the last item on the MRU files list.
        /// </summary>
        public const string FileMruLast = "FileMruLast";
        /// <summary>
        /// Erase the selection.
        /// </summary>
        public const string EditClear = "EditClear";
        /// <summary>
        /// Erase everything.
        /// </summary>
        public const string EditClearAll = "EditClearAll";
        /// <summary>
        /// Copy selection to clipboard.
        /// </summary>
        public const string EditCopy = "EditCopy";
        /// <summary>
        /// Cut selection and put on the Clipboard.
        /// </summary>
        public const string EditCut = "EditCut";
        /// <summary>
        /// Display Find dialog.
        /// </summary>
        public const string EditFind = "EditFind";
        /// <summary>
        /// Insert Clipboard contents.
        /// </summary>
        public const string EditPaste = "EditPaste";
        /// <summary>
        /// Insert Clipboard contents and create a link to the source.
        /// </summary>
        public const string EditPasteLink = "EditPasteLink";
        /// <summary>
        /// Insert Clipboard contents and display the appropriate dialog to allow user to specify the format.
        /// </summary>
        public const string EditPasteSpecial = "EditPasteSpecial";
        /// <summary>
        /// Repeat the last action.
        /// </summary>
        public const string EditRepeat = "EditRepeat";
        /// <summary>
        /// Shows the Replace dialog.
        /// </summary>
        public const string EditReplace = "EditReplace";
        /// <summary>
        /// Selects all user-selectable content in the object.
        /// </summary>
        public const string EditSelectAll = "EditSelectAll";
        /// <summary>
        /// Undo the last action.
        /// </summary>
        public const string EditUndo = "EditUndo";
        /// <summary>
        /// Reverses the last undo.
        /// </summary>
        public const string EditRedo = "EditRedo";
        /// <summary>
        /// Create a new window for the same document as the active window.
        ///
        /// Note that this operation is different from opening a new document.
        /// </summary>
        public const string WindowNew = "WindowNew";
        /// <summary>
        /// Arrange icons at the bottom of the window.
        /// </summary>
        public const string WindowArrange = "WindowArrange";
        /// <summary>
        /// Arrange windows so they overlap.
        /// </summary>
        public const string WindowCascade = "WindowCascade";
        /// <summary>
        /// Arrange windows as non-overlapping tiles.
        /// </summary>
        public const string WindowTileHorz = "WindowTileHorz";
        /// <summary>
        /// Arrange windows as non-overlapping tiles.
        /// </summary>
        public const string WindowTileVert = "WindowTileVert";
        /// <summary>
        /// Split the active window into panes.
        /// </summary>
        public const string WindowSplit = "WindowSplit";
        /// <summary>
        /// Application and help commands.
        /// </summary>
        public const string AppAbout = "AppAbout";
        public const string AppExit = "AppExit";
        public const string HelpIndex = "HelpIndex";
        public const string HelpFinder = "HelpFinder";
        public const string HelpUsing = "HelpUsing";
        public const string ContextHelp = "ContextHelp";
        public const string Help = "Help";
        public const string DefaultHelp = "DefaultHelp";
        /// <summary>
        /// Move focus between panes, forward or backward.
        /// </summary>
        public const string NextPane = "NextPane";
        public const string PrevPane = "PrevPane";
        /// <summary>
        /// Display text formatting dialog.
        /// </summary>
        public const string FormatFont = "FormatFont";
        /// <summary>
        /// Commands for OLE object insertion and editing.
        /// </summary>
        public const string OleInsertNew = "OleInsertNew";
        public const string OleEditLinks = "OleEditLinks";
        public const string OleEditConvert = "OleEditConvert";
        public const string OleEditChangeIcon = "OleEditChangeIcon";
        public const string OleEditProperties = "OleEditProperties";
        public const string OleVerbFirst = "OleVerbFirst";
        public const string OleVerbPopup = "OleVerbPopup";
        /// <summary>
        /// Exit from print preview.
        /// </summary>
        public const string AfxPreviewClose = "AfxPreviewClose";
        /// <summary>
        /// Indicates page number.
        /// </summary>
        public const string AfxPreviewNumPage = "AfxPreviewNumPage";
        /// <summary>
        /// Preview next page.
        /// </summary>
        public const string AfxPreviewNext = "AfxPreviewNext";
        /// <summary>
        /// Preview previous page.
        /// </summary>
        public const string AfxPreviewPrev = "AfxPreviewPrev";
        /// <summary>
        /// Print currently previewed file.
        /// </summary>
        public const string AfxPreviewPrint = "AfxPreviewPrint";
        /// <summary>
        /// Preview zoom in.
        /// </summary>
        public const string AfxPreviewZoomin = "AfxPreviewZoomin";
        /// <summary>
        /// Preview zoom out.
        /// </summary>
        public const string AfxPreviewZoomout = "AfxPreviewZoomout";
        /// <summary>
        /// Show or hide the toolbar in a window.
        /// </summary>
        public const string ViewToolbar = "ViewToolbar";
        /// <summary>
        /// Show or hide the status bar in a window.
        /// </summary>
        public const string ViewStatusBar = "ViewStatusBar";
        /// <summary>
        /// View toggles and list-view layout choices.
        /// </summary>
        public const string ViewRebar = "ViewRebar";
        public const string ViewAutoarrange = "ViewAutoarrange";
        public const string ViewSmallicon = "ViewSmallicon";
        public const string ViewLargeicon = "ViewLargeicon";
        public const string ViewList = "ViewList";
        public const string ViewDetails = "ViewDetails";
        public const string ViewLineup = "ViewLineup";
        public const string ViewByname = "ViewByname";
        /// <summary>
        /// Lower and upper bounds of the view command range.
        /// </summary>
        public const string AfxViewMinimum = "AfxViewMinimum";
        public const string AfxViewMaximum = "AfxViewMaximum";
        /// <summary>
        /// Move between records.
        /// </summary>
        public const string RecordFirst = "RecordFirst";
        public const string RecordLast = "RecordLast";
        public const string RecordNext = "RecordNext";
        public const string RecordPrev = "RecordPrev";
    }
}
