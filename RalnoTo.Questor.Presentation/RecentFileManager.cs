using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.Utils;
using RalnoTo.Questor.Core.Application;

using System.Collections.Generic;
using System.Linq;
using System.Collections.Specialized;
namespace RalnoTo.Questor.Presentation
{
    #region "class RecentFileManager"

    /// <summary>
    /// A common MRU (Most Recently Used) file handling class.
    /// </summary>
    public class RecentFileManager
    {
        #region "members"

        // constants
        private const int _menuMaximumNumber     = 9;
        /// <summary>
        /// The start-page group box shows fewer entries than the menus.
        /// </summary>
        private const int _groupBoxMaximumNumber = 5;

        private       string      _sSettingPrefix;
        private       ToolStripMenuItem _oClientMenu;
        private       GroupBox    _oGroupBox;
        private       BarSubItem  _oBarSubItem;
        private       FileOpenMethod    _oCallback;

        // private data
        private       int        _nMaximum ;       //  Maximum memory slots
        /// <summary>
        /// Highest only grows within a session (see Save), so Load reads at least as many File keys
        /// as were ever written.
        /// </summary>
        private       int        _nHighest ;       //  Highest number of slots which on any one session
                                                   //  has been occupied.
                                                   //  And there is no need for Lowest because if a slot
                                                   //  is occupied then all lower
                                                   //  numbered slots will also occupied.
        private       int        _nUpperLimit;     //  Highest number of slots occupied in the current session

        /// <summary>
        /// Index 0 is the most recent file; the list holds no duplicates and never more than
        /// _nMaximum entries after Synchronise.
        /// </summary>
        private       StringCollection _cFileList;


        #endregion

        #region "properties"


        /// <summary>
        ///  The settings prefix
        /// </summary>
        public string SettingPrefix
        {
            get { return _sSettingPrefix; }
            set { _sSettingPrefix = value; }
        }

        /// <summary>
        /// Gets or sets the maximum
        /// </summary>
        /// <returns>The maximum (returns an integer)</returns>
        public int Maximum
        {
            get { return _nMaximum; }
            set
            {
                // Negative values are clamped to 0, which empties the list on the next Truncate.
                _nMaximum = value;

                if (_nMaximum < 0)
                {
                    _nMaximum = 0;
                }

                // Applies the new size at once: trims, redraws and saves.
                Synchronise();
            }
        }

        /// <summary>
        /// Returns the highest MRU to have been used in this series of questor sessions.
        /// </summary>
        /// <returns>The highest (returns an integer)</returns>
        public int Highest
        {
            get { return _nHighest; }
        }

        //  maximum number the MRU list will show  (like notepad, word it shows 4 or 5, or 9)

        private       int        _nMaximumNoToShow = _menuMaximumNumber;

        /// <summary>
        /// Display text longer than this is shortened by ShrinkFileSpec; the full path stays in the
        /// tooltip.
        /// </summary>
        private       int        _nMaxDisplayLength = 50;


        #endregion

        #region "public"

        /// <summary>
        /// Constructor - takes two pointers:
        ///  pointer - associate menu item
        ///  FileOpenMethod - pointer to routine called when a file is selected from the MRU list.
        /// </summary>
        /// <param name="poMenu"></param>
        /// <param name="poCallback"></param>
        public RecentFileManager(ToolStripMenuItem poMenu, BarSubItem poBarSubItem, FileOpenMethod poCallback, string psSettingPrefix)
        {


            _oClientMenu = poMenu;
            _oBarSubItem = poBarSubItem;

            _oCallback = poCallback;
            _sSettingPrefix = psSettingPrefix;
            _oGroupBox = null;
            _nMaximumNoToShow = _menuMaximumNumber;
            // Loading also synchronises, so the menu is filled before the constructor returns.
            this.Load();
        }

        /// <summary>
        /// Constructor - takes two pointers:
        ///  pointer - associate groupbox
        ///  FileOpenMethod - pointer to routine called when a file is selected from the MRU list.
        /// </summary>
        /// <param name="poMenu"></param>
        /// <param name="poCallback"></param>
        /// 
        public RecentFileManager(GroupBox gbGroupBox, FileOpenMethod poCallback, string psSettingPrefix)
        {


            _oClientMenu = null;
            _oBarSubItem = null;

            _oCallback = poCallback;
            _sSettingPrefix = psSettingPrefix;
            _oGroupBox = gbGroupBox;
            _nMaximumNoToShow = _groupBoxMaximumNumber;
            // Group box mode caps display at 5 entries while the stored Maximum may be larger.
            this.Load();
        }

        /// <summary>
        /// Adds the specified file to the MRU list
        /// </summary>
        /// <param name="psFileSpec">Valid path to a file</param>
        public void Add(string psFileSpec)
        {
            // add the file to the list
            _cFileList.Insert(0, psFileSpec);
            // Re-adding an existing path moves it to the top, because RemoveDuplicates keeps the
            // earliest, most recent, copy.
            this.Synchronise();
        }


        /// <summary>
        /// Removes the supplied file from the MRU list, either explicitly calling
        /// this method or by using the FileOpenMethod callback of the MRU manager.
        /// </summary>
        /// <param name="psFileSpec"></param>
        public void Remove(string psFileSpec)
        {
            // Comparison is exact and case-sensitive, so a path differing only in letter case is
            // not removed.
            _cFileList.Remove(psFileSpec);
            this.Synchronise();
        }


        #endregion

        #region "load"

        /// <summary>
        /// This is the private core of the module.  It does the following:
        /// 1) Loads file list from settings
        /// 2) Does a synchronise!
        /// 
        /// MRU list is stored in a collection - which we extend to manage dynamically (i.e. run out of
        /// space).   ie the collection will grow as needed.
        /// 
        /// Synchronise:  This process of synchronisations keeps the menu in step with the in memory
        /// list, and the in memory list in step with the settings.  Which is a little less performant,
        /// but a whole lot more robust.
        /// 
        /// Sequentially:
        /// 1.  RemoveDuplicates
        /// 2.  Truncate - removes extra entries that don't fit within the Maximum criteria.
        /// 3.  Refresh - refresh the actual menu list (calls menu clear and reloads it)
        /// 4.  Save - stores the list in to settings
        /// 
        /// </summary>
        private void Load()
        {
            int i = 0;
            string sKeyName = string.Empty;
            string sValue = string.Empty;
            try
            {

                // The MRU list is stored as key/value pairs in the user settings file.

                _cFileList = new StringCollection();
                // The list is kept as Prefix.Maximum, Prefix.Highest, Prefix.UpperLimit and
                // Prefix.File01, File02 and so on in the custom settings file.
                QSettings settings = new QSettings(QSettingType.Custom,
                                                   UserData.QuestorSettingsFilename);

                if (settings != null)
                {
                    // With no stored value, Maximum defaults to the display cap: 9 for menus, 5
                    // for the group box.
                    _nMaximum = settings.GetSetting(_sSettingPrefix + ".Maximum", _nMaximumNoToShow);

                    if (_nMaximum < 0)
                    {
                        _nMaximum = 0;
                    }

                    _nHighest = settings.GetSetting(_sSettingPrefix + ".Highest", 0);
                    // UpperLimit is read for completeness but is overwritten by the Synchronise
                    // call below.
                    _nUpperLimit = settings.GetSetting(_sSettingPrefix + ".UpperLimit", _nHighest);

                    // go through the list of recent files from HIGHEST to zero, and string them together the CollectionList
                    for (i = 0; i < _nHighest; i++)
                    {
                        // Keys are 1-based with two digits, for example File01 for i = 0.
                        sKeyName = string.Format(_sSettingPrefix + ".File{0:00}", i + 1);

                        sValue = settings.GetSetting(sKeyName, string.Empty);

                        if (sValue.Length > 0)
                        {
                            _cFileList.Add(sValue);
                        }
                        else
                        {
                            // Stops at the first empty slot; slots are filled contiguously, so
                            // later keys are stale leftovers.
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // On failure the list keeps what was read so far, and Synchronise still runs.
                MessageBox.Show(string.Format("Error loading recent projects list : {0}",
                                              ex.Message));
            }

            this.Synchronise();
        }

        #endregion

        #region "synchronise"

        /// <summary>
        /// This method keeps the in memory list in step with the MRU menu (client menu) and also with the settings
        /// </summary>
        private void Synchronise()
        {
            // The order matters: deduplicate before truncating so duplicates do not take up slots,
            // and refresh and save only the final list.
            RemoveDuplicates();
            Truncate();
            Refresh();
            Save();
        }

        /// <summary>
        /// Removes duplicates from the Memory list (not the settings)
        /// </summary>
        private void RemoveDuplicates()
        {
            int i;
            int j;

            // Walks from the end and keeps the first occurrence; with A, B, A, the last A is
            // removed.
            for (i = (_cFileList.Count - 1); i > 0; i--)
            {
                for (j = 0; j < i; j++)
                {
                    if (_cFileList[i] == _cFileList[j])
                    {
                        _cFileList.RemoveAt(i);
                        break;
                    }
                }
            }

            _nUpperLimit = _cFileList.Count;
        }



        /// <summary>
        /// Truncate the in memory list to the maximum size
        /// </summary>
        private void Truncate()
        {
            // With _nMaximum of 0 this clears the list. Example: 12 entries with maximum 9 removes
            // indexes 11 to 9.
            for (int i = (_cFileList.Count - 1); i > (_nMaximum - 1); i--)
            {
                _cFileList.RemoveAt(i);
            }

            _nUpperLimit = _cFileList.Count;
        }

        /// <summary>
        /// One shared tooltip component serves the radio buttons of every instance.
        /// </summary>
        private static readonly ToolTip _tooltip = new ToolTip();

        /// <summary>
        /// Radio buttons added to the group box by the last refresh.
        /// </summary>
        private List<RadioButton> _lRadioButtons = new List<RadioButton>();

        /// <summary>
        /// Refresh the MRU menus (if supplied or else the dropdown group boxes)
        /// </summary>
        private void Refresh()
        {
            //Refresh into Client Menu
            if (_oClientMenu != null)
            {
                ToolStripMenuItem tscMenuItem = null;

                int i = 0;

                //Clear the client menu
                i = (_oClientMenu.DropDownItems.Count - 1);
                // Rebuilds the menu from scratch each time, including the separator and clear
                // items.
                for (; i >= 0; i--)
                {
                    _oClientMenu.DropDownItems.RemoveAt(i);
                }

                //Then add items
                i = 0;
                for (; i < _cFileList.Count; i++)
                {
                    tscMenuItem = new ToolStripMenuItem();
                    // "&" is doubled so a path containing it is not read as an access key marker.
                    string sTemp = _cFileList[i].Replace("&", "&&");
                    tscMenuItem.Text = AccessKey(i + 1) + "   " + ShrinkFileSpec(sTemp, _nMaxDisplayLength);
                    // MergeIndex holds the list position that the click handler looks up.
                    tscMenuItem.MergeIndex = i;
                    tscMenuItem.ToolTipText = _cFileList[i];

                    tscMenuItem.Click += new EventHandler(DynamicMenuItem_Click);
                    _oClientMenu.DropDownItems.Add(tscMenuItem);
                }

                // The separator and clear option appear only when at least one file is listed.
                if (_oClientMenu.DropDownItems.Count > 0)
                {
                    //Add a spacer, then the clear list option
                    _oClientMenu.DropDownItems.Add(new ToolStripSeparator());
                    tscMenuItem = new ToolStripMenuItem();
                    tscMenuItem.Text = "Clear recent project history";
                    tscMenuItem.Click += new EventHandler(DynamicMenuItemClear_Click);
                    _oClientMenu.DropDownItems.Add(tscMenuItem);

                    //Enable the parent menu
                    _oClientMenu.Enabled = true;
                }
                else
                {
                    //Disable the parent menu
                    _oClientMenu.Enabled = false;
                }
            }

            if (_oGroupBox != null)
            {
                int iMaximum;                   //max no of items to show
                int iTab;    //tab sequence
                RadioButton rb;
                // Buttons from the previous refresh are taken out before the list is redrawn.
                foreach (RadioButton rbOld in _lRadioButtons)
                {
                    _tooltip.SetToolTip(rbOld, null);
                    _oGroupBox.Controls.Remove(rbOld);
                }
                _lRadioButtons.Clear();
                iTab = 1;
                // Radio buttons are appended after any controls already in the box; the first
                // control sets the tab and left position.
                if (_oGroupBox.Controls.Count > 0)
                    iTab = _oGroupBox.Controls[0].TabIndex;

                iMaximum = System.Math.Min(_nMaximumNoToShow, _cFileList.Count);
                for (int i = 0; i < iMaximum; i++)
                {
                    rb = new RadioButton();
                    if (_oGroupBox.Controls.Count > 0)
                    {
                        rb.Left = _oGroupBox.Controls[0].Left;
                        // Each new button is placed 1.25 control heights below the control at
                        // index i.
                        rb.Top = _oGroupBox.Controls[i].Top + (int)(_oGroupBox.Controls[i].Height * 1.25);

                    }
                    else
                    {
                        rb.Left = 14;
                        // With an empty box, rows stack from y = 19 (2 plus 17) at the button's
                        // default height.
                        rb.Top = (i * rb.Height) + 2 + 17;
                    }

                    rb.AutoSize = true;
                    // The name stores the list index, which OptionButton_CheckedChanged parses
                    // back.
                    rb.Name = i.ToString();
                    rb.TabIndex = iTab += 1;
                    string sTemp = _cFileList[i].Replace("&", "&&");
                    rb.Text = AccessKey(i + 1) + " " + ShrinkFileSpec(sTemp, _nMaxDisplayLength);
                    _tooltip.SetToolTip(rb, _cFileList[i]);
                    rb.CheckedChanged += new EventHandler(OptionButton_CheckedChanged);
                    rb.Tag = _cFileList[i];
                    // Files missing on disk are listed but cannot be picked.
                    if (!File.Exists(_cFileList[i]))
                        rb.Enabled = false;
                    _oGroupBox.Controls.Add(rb);
                    _lRadioButtons.Add(rb);

                }
            }

            if (_oBarSubItem != null)
            {

                _oBarSubItem.ItemLinks.Clear();

                int i;

                i = 0;
                int iMaximum;                   //max no of items to show
                iMaximum = System.Math.Min(_nMaximumNoToShow, _cFileList.Count);
                for (i = 0; i < iMaximum; i++)
                {
                    string sTemp = _cFileList[i].Replace("&", "&&");
                    string sCaption = AccessKey(i + 1) + "   " + ShrinkFileSpec(sTemp, _nMaxDisplayLength);

                    BarButtonItem buttonItem = new BarButtonItem();
                    buttonItem.Caption = sCaption;
                    // The tag holds the unaltered path, and that string is what the click
                    // handler passes to the callback.
                    buttonItem.Tag = _cFileList[i];
                    buttonItem.AllowRightClickInMenu = false;
                    SuperToolTip superToolTip = new SuperToolTip();
                    string sToolTip = (_cFileList[i]);
                    superToolTip.Items.Add(sToolTip);
                    buttonItem.SuperTip = superToolTip;
                    superToolTip.FixedTooltipWidth = false;
                    superToolTip.MaxWidth = 1000;
                    buttonItem.ItemClick += BarSubItem_ListItemClick;

                    _oBarSubItem.AddItem(buttonItem);
                }


                if (_oBarSubItem.ItemLinks.Count > 0)
                {
                    //Add a spacer, then the clear list option
                    BarButtonItem toolBarButtonItem = new BarButtonItem();
                    toolBarButtonItem.Caption = "Clear recent project history";
                    toolBarButtonItem.AllowRightClickInMenu = false;
                    toolBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(DynamicPopupMenuItemClear_Click);
                    _oBarSubItem.AddItem(toolBarButtonItem);
                    // BeginGroup draws the separator above the clear item.
                    _oBarSubItem.ItemLinks[_oBarSubItem.ItemLinks.Count - 1].BeginGroup = true;


                    //Enable the parent menu
                    _oBarSubItem.Enabled = true;
                }
                else
                {
                    //Disable the parent menu
                    _oBarSubItem.Enabled = false;
                }

                return;
            }
        }

        /// <summary>
        /// Save the in memory list to the MRU settings
        /// </summary>
        private void Save()
        {
            int i = 0;
            string sKeyName = string.Empty;
            string sValue = string.Empty;

            try
            {
                QSettings settings = new QSettings(QSettingType.Custom,
                                       UserData.QuestorSettingsFilename);

                // All settings are rewritten on every change; File keys beyond the current count
                // are left as they are, and Load stops at the first empty slot.
                settings.SetSetting(_sSettingPrefix + ".Maximum", _nMaximum);

                if (_cFileList.Count > _nHighest)
                {
                    // Highest only grows, so Load always reads far enough to find every written
                    // key.
                    _nHighest = _cFileList.Count;
                }

                settings.SetSetting(_sSettingPrefix + ".Highest", _nHighest);
                _nUpperLimit = _cFileList.Count;
                settings.SetSetting(_sSettingPrefix + ".UpperLimit", _nUpperLimit);

                for (i = 0; i < _cFileList.Count; i++)
                {
                    sKeyName = string.Format(_sSettingPrefix + ".File{0:00}", i + 1);
                    sValue = _cFileList[i].ToString();

                    settings.SetSetting(sKeyName, sValue);
                }
                settings.WriteSettings();
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("Error saving recent projects list : {0}", ex.Message));
            }
        }

        #endregion

        #region "helpers"

        /// <summary>
        /// Ampersands in menu text indicate the menu access key, let's not break the menu on
        /// exactly that.  Just return an ampersands as a number so people will know what they
        /// are doing.
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        private string AccessKey(int position)
        {
            string sReturn = string.Empty;

            // Positions 1 to 9 get "&n" so the digit is the access key; 10 gets "1&0", and larger
            // positions get no key.
            if (position <= _menuMaximumNumber)
            {
                sReturn = string.Format("&{0}", position);
            }
            else if (position == 10)
            {
                sReturn = "1&0";
            }
            else
            {
                sReturn = position.ToString();
            }

            return sReturn;
        }


        private string ShrinkFileSpec(string fullFileSpec, int maxLength)
        {
            char separator = Path.DirectorySeparatorChar;

            // The extension is dropped and the Documents or Desktop prefix is shortened before
            // measuring the length.
            fullFileSpec = DropExtension(fullFileSpec);

            fullFileSpec = ReplaceSpecialFolders(fullFileSpec);

            if (fullFileSpec.Length <= maxLength)
                return fullFileSpec;

            // Keeps as many trailing path pieces as fit and prefixes "root\..." when there is
            // room; a path split on the separator leaves a root piece at index 0.
            string[] fullPathPieces = fullFileSpec.Split(new char[] { separator });
            string truncFlag = fullPathPieces[0] + separator.ToString() + "...";
            int truncFlagLength = truncFlag.Length;

            bool addTruncFlag = false;

            StringBuilder sbShrink = new StringBuilder();

            int tempLength = sbShrink.Length;

            // Index 0, the root, is never added here, only through truncFlag.
            for (int PP = fullPathPieces.Length - 1; PP > 0; PP--)
            {
                string nextPathPiece = separator.ToString() + fullPathPieces[PP];   // don't forget separator
                int nextPathPieceLength = nextPathPiece.Length;

                if (tempLength + nextPathPieceLength > maxLength)
                    break;

                sbShrink.Insert(0, nextPathPiece);
                tempLength += nextPathPieceLength;

                // Space for the flag is reserved as soon as it fits, so later pieces must fit
                // alongside it.
                if (!addTruncFlag && (tempLength + truncFlagLength) <= maxLength)
                {
                    addTruncFlag = true;
                    tempLength += truncFlagLength;
                }
            } // for

            if (sbShrink.Length == 0)
            {
                // When even the file name alone is too long it is cut to maxLength - 3 characters
                // plus "...".
                return fullPathPieces[fullPathPieces.Length - 1].Substring(0, maxLength - 3) + "...";
            }

            if (addTruncFlag)
                sbShrink.Insert(0, truncFlag);

            return sbShrink.ToString();
        }


        private string DropExtension(string fileSpec)
        {
            char separator = Path.DirectorySeparatorChar;
            // GetDirectoryName may return null for a root path, and EndsWith would then throw.
            string path = Path.GetDirectoryName(fileSpec);
            if (!path.EndsWith(separator.ToString()))
                path += separator.ToString();
            path += Path.GetFileNameWithoutExtension(fileSpec);

            return path;
        }


        private string ReplaceSpecialFolders(string fileSpec)
        {
            fileSpec = ReplaceSpecialFolder(fileSpec, Environment.SpecialFolder.Personal);
            fileSpec = ReplaceSpecialFolder(fileSpec, Environment.SpecialFolder.Desktop);

            return fileSpec;
        }


        private string ReplaceSpecialFolder(string fileSpec, Environment.SpecialFolder SpecialFolder)
        {
            string specialFolderPath = "";
            bool found = false;
            try
            {
                specialFolderPath = Environmental.GetSpecialFolderPath(SpecialFolder);
                found = true;
            }
            catch (Exception)
            {
                ;
            }

            if (found)
            {
                char separator = Path.DirectorySeparatorChar;
                if (fileSpec.StartsWith(specialFolderPath))
                {
                    string[] personalFolders = specialFolderPath.Split(new char[] { separator });
                    // Replaces the special folder path with its last folder name, for example
                    // "Documents\x" instead of the full Documents path.
                    fileSpec = personalFolders[personalFolders.Length - 1] + fileSpec.Substring(specialFolderPath.Length);
                }
            }
            return fileSpec;
        }


        #endregion

        #region "events"

        /// <summary>
        /// The menu item was clicked, let's call the function.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DynamicMenuItem_Click(object sender, System.EventArgs e)
        {
            int mergeindex = ((ToolStripMenuItem)sender).MergeIndex;

            if ((mergeindex >= 0) && (mergeindex < _cFileList.Count))
            {
                // The bounds check guards against a menu item left over from an earlier list.
                _oCallback(_cFileList[mergeindex]);
            }
        }


        /// <summary>
        /// Clear was called. Remove all MRU stuff from settings.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DynamicMenuItemClear_Click(object sender, System.EventArgs e)
        {
            ClearRecentProjectsMenu();
        }

        /// <summary>
        /// Clear was called. Remove all MRU stuff from settings.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DynamicPopupMenuItemClear_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ClearRecentProjectsMenu();
        }

        /// <summary>
        /// Removes File01 to File09 only, then rebuilds the menus and group box from the emptied
        /// list.
        /// </summary>
        private void ClearRecentProjectsMenu()
        {
            int i = 0;


            QSettings settings = new QSettings(QSettingType.Custom,
                                               UserData.QuestorSettingsFilename);

            settings.RemoveSetting(_sSettingPrefix + ".Maximum");
            settings.RemoveSetting(_sSettingPrefix + ".Highest");
            settings.RemoveSetting(_sSettingPrefix + ".UpperLimit");

            for (i = 0; i < _menuMaximumNumber; i++)
            {
                string sKeyName = string.Format(_sSettingPrefix + ".File{0:00}", i + 1);
                settings.RemoveSetting(sKeyName);
            }
            settings.WriteSettings();

            // Highest is set to 9 so that the next Load scans every slot.
            _nHighest = _menuMaximumNumber;
            _nUpperLimit = 0;
            _nMaximum = _menuMaximumNumber;
            _cFileList.Clear();
            if (_oClientMenu != null)
                _oClientMenu.Enabled = false;
            if (_oBarSubItem != null)
                _oBarSubItem.Enabled = false;
            Refresh();
        }


        private void OptionButton_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            RadioButton rb = (RadioButton)sender;
            // Runs only for the button being checked, not for the one being unchecked.
            if (rb.Checked)
            {
                int iIndex = int.Parse(rb.Name);
                _oCallback(_cFileList[iIndex]);
            }
        }

        /// <summary>
        /// The bar sub item was clicked, let's call the function.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BarSubItem_ListItemClick(System.Object sender, DevExpress.XtraBars.ItemClickEventArgs e) 
        {
            string sFileName = (string)((DevExpress.XtraBars.BarButtonItem)e.Item).Tag;
            _oCallback(sFileName);
        }

        #endregion
    }


    #endregion
}
