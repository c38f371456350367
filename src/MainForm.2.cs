/*
 * Runs the main game window. Menu handlers pick a fixed level, a custom size or a tournament size,
 * and StartGame builds a seeded board in gamePanel and starts the clock. The grid's win, lose and
 * update events then drive the face, timer, statistics, best-times table and score upload. Each
 * game StartGame begins is recorded with its seed, so a replay rebuilds the same board while a
 * timer feeds the recorded clicks back by elapsed time; replays can be saved to or loaded from
 * XOR-scrambled binary files. Settings are read from a line-based ini file at startup and written
 * back in the same line order on close.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Net;
using System.IO;
using System.Text;

namespace Nonosweeper2011
{
    public class MainForm : System.Windows.Forms.Form
    {

        /// <summary>
        /// Mirrors the Display Statistics menu check through its CheckedChanged handler; when true,
        /// each live win opens the statistics dialog before any name prompt.
        /// </summary>
        public bool DisplayStatistics { get; set; }
        /// <summary>
        /// Mirrors the Upload menu check; when true, every win on levels 0 to 3 opens the name
        /// dialog even without a new best time, and SaveSettings stores it as 0 or 1.
        /// </summary>
        public bool Upload { get; set; }
        

        #region Windows Form Designer generated code
        /// <summary>
        /// XOR key for the upload data string; the constructor and UploadTime rewrite substrings of
        /// it, so its working value differs from this literal.
        /// </summary>
        string uploadKey = "UPLOAD_KEY_PLACEHOLDER";
        /// <summary>
        /// Key shared by the name parameter of the upload URL and the account code sent to the
        /// edit-user page.
        /// </summary>
        const string nameKey = "NAME_KEY_PLACEHOLDER";
        /// <summary>
        /// Key passed through ScrambleKey before XOR-ing replay files; save and load derive it the
        /// same way, so a file loads back only while this stays unchanged.
        /// </summary>
        string replayKey = "Flibble8";

        /// <summary>
        /// Board choice: 0 to 3 are the fixed sizes in StartGame, 4 is the custom size in
        /// cX/cY/cMines and 5 the tournament size in tX/tY/tMines; below 4 it also indexes the
        /// best-times table.
        /// </summary>
        int level;
        /// <summary>
        /// Custom board width, height and mine count, set by the custom dialog and saved in the
        /// settings file.
        /// </summary>
        int cX,cY,cMines;
        /// <summary>
        /// Tournament board size filled by ScanCode, plus tBest, the best tournament time in
        /// milliseconds, where 999999 stands for no time yet.
        /// </summary>
        int tX,tY,tMines,tBest;
        /// <summary>
        /// tCrypt is the hex tournament string as downloaded and saved; tCode and tEndDate arrive
        /// with it.
        /// </summary>
        string tCode, tCrypt, tEndDate;
        string lastName;
        /// <summary>
        /// Must be exactly eight characters before it is uploaded or stored; otherwise the settings
        /// file gets a blank line in its place.
        /// </summary>
        string acctCode;

        System.Random timeRnd = new Random();
        HiScores hiScores;
        /// <summary>
        /// Milliseconds of the last finished game, live or replayed; read by statistics, the name
        /// dialog, score insertion and UploadTime.
        /// </summary>
        int finalTime;
        /// <summary>
        /// Four hex digits drawn at each live win and embedded in the upload data.
        /// </summary>
        string randStr;
        /// <summary>
        /// Seed of the current board, passed to the recording so a replay rebuilds identical mine
        /// positions.
        /// </summary>
        int seed;

        /// <summary>
        /// Index of the next recorded event that ReplayTimer_Tick will play.
        /// </summary>
        int replayItem;
        /// <summary>
        /// Index into skinList of the active skin, saved to the settings file.
        /// </summary>
        int currentSkin;

        /// <summary>
        /// Order matters here: skinList must be filled before ApplySkin indexes it, the defaults
        /// must be set before LoadSettings so a missing or short ini file leaves them in force, and
        /// StartGame comes last so it uses the loaded level.
        /// </summary>
        public MainForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            SetSkins();
            ApplySkin(0);

            // Adjusts the upload key once at startup; UploadTime applies a further temporary
            // substitution around each use and reverts it at the end.
            uploadKey = uploadKey.Replace("d", "n");

            level = 0;
            cX=15;
            cY=10;
            cMines=50;
            // 999999 marks no tournament best yet, so any real time compares lower.
            tBest=999999;
            acctCode="";
            lastName="";
            gamePanel.BlockSize = NewBlockSize.Normal;
            LoadSettings();

            // Four tables of ten entries, one per level 0 to 3; the names are set after loading,
            // so whatever the file held is replaced.
            hiScores = new HiScores(4, 10);
			hiScores.LoadHiScores();
			hiScores.table[0].name = "Beginner";
			hiScores.table[1].name = "Intermediate";
			hiScores.table[2].name = "Expert";
			hiScores.table[3].name = "Genius";

            StartGame();
        }

        /// <summary>
        /// Builds a fresh board for the current level and starts timing and recording. A level with
        /// no known size, such as tournament before any string is decoded (tX is 0), leaves xs at 0
        /// and nothing happens.
        /// </summary>
        private void StartGame()
        {
            int xs,ys,mine;
            xs=0;ys=0;mine=0;

            // A new seed for each game, kept in the field so the recording can rebuild the same
            // board.
            timeRnd = new Random();
            seed = timeRnd.Next();
            if (level == 0)
            {
                xs=6; ys=6; mine=27;
            }            
            if (level == 1)
            {
                xs=10; ys=10; mine=64;
            }            
            if (level == 2)
            {
                xs=15; ys=12; mine=90;
            }            
            if (level == 3)
            {
                xs=20; ys=15; mine=148;
            }            
            if (level == 4)
            {
                xs=cX; ys=cY; mine=cMines;
            }
            if (level == 5)
            {
                xs = tX; ys = tY; mine = tMines;
            }

            // Zero size means no board is defined for this level, so the current game is left
            // untouched.
            if (xs > 0)
            {
                statusPanel.faceButton.BackColor=Color.Transparent;
                // Stops any running replay before the grid is reinitialised; the transparent face
                // background undoes the white one that StartReplay sets.
                EndReplay();
                statusPanel.Face = (int)StatusPanel.FaceState.Normal;
                gamePanel.InitGame(xs,ys,mine, seed);
                gamePanel.Enabled = true;
                statusPanel.StartTimer();
                // The recording takes the same seed and the clock's start time, so recorded event
                // times line up with ClockTimeMS during a replay.
                gamePanel.gridPanel.recording.Start(xs, ys, mine, seed, statusPanel.startTime);
            }
        }

        /// <summary>
        /// Checks the one menu item matching level 0 to 5 and unchecks the rest; any other value
        /// unchecks them all.
        /// </summary>
        private void SetChecked()
        {
            if (level==0)
            {
                miBeginner.Checked=true;
            }
            else
            {
                miBeginner.Checked=false;
            }

            if (level==1)
            {
                miIntermediate.Checked=true;
            }
            else
            {
                miIntermediate.Checked=false;
            }

            if (level==2)
            {
                miExpert.Checked=true;
            }
            else
            {
                miExpert.Checked=false;
            }

            if (level==3)
            {
                miGenius.Checked=true;
            }
            else
            {
                miGenius.Checked=false;
            }

            if (level==4)
            {
                miCustom.Checked=true;
            }
            else
            {
                miCustom.Checked=false;
            }

            if (level == 5)
            {
                miTournament.Checked = true;
            }
            else
            {
                miTournament.Checked = false;
            }
        }

        /// <summary>
        /// Same pattern for block sizes 0 to 4, ordered from very small to very large.
        /// </summary>
        private void SetBlockSizeChecked()
        {
            if (gamePanel.BlockSize==0)
            {
                miBlockVerySmall.Checked = true;
            }
            else
            {
                miBlockVerySmall.Checked=false;
            }

            if (gamePanel.BlockSize==1)
            {
                miBlockSmall.Checked=true;
            }
            else
            {
                miBlockSmall.Checked=false;
            }

            if (gamePanel.BlockSize == 2)
            {
                miBlockNormal.Checked = true;
            }
            else
            {
                miBlockNormal.Checked = false;
            }

            if (gamePanel.BlockSize == 3)
            {
                miBlockLarge.Checked = true;
            }
            else
            {
                miBlockLarge.Checked = false;
            }

            if (gamePanel.BlockSize == 4)
            {
                miBlockVeryLarge.Checked = true;
            }
            else
            {
                miBlockVeryLarge.Checked = false;
            }
        }

        /// <summary>
        /// Same pattern for skin indices 0 to 6, matching the order in which SetSkins adds the
        /// skins.
        /// </summary>
        private void SetSkinChecked()
        {
            if (currentSkin == 0)
            {
                miSkinStandard.Checked = true;
            }
            else
            {
                miSkinStandard.Checked = false;
            }
            if (currentSkin == 1)
            {
                miSkinClassic.Checked = true;
            }
            else
            {
                miSkinClassic.Checked = false;
            }

            if (currentSkin == 2)
            {
                miSkinBlanksWhite.Checked = true;
            }
            else
            {
                miSkinBlanksWhite.Checked = false;
            }

            if (currentSkin == 3)
            {
                miSkinWood.Checked = true;
            }
            else
            {
                miSkinWood.Checked = false;
            }

            if (currentSkin == 4)
            {
                miSkinMarble.Checked = true;
            }
            else
            {
                miSkinMarble.Checked = false;
            }

            if (currentSkin == 5)
            {
                miSkinGreen.Checked = true;
            }
            else
            {
                miSkinGreen.Checked = false;
            }

            if (currentSkin == 6)
            {
                miSkinSilver.Checked = true;
            }
            else
            {
                miSkinSilver.Checked = false;
            }
        }


        private void miNew_Click(object sender, System.EventArgs e)
        {
            StartGame();
        }

        /// <summary>
        /// Each level item sets level, updates the checks and starts a new board at once.
        /// </summary>
        private void miBeginner_Click(object sender, System.EventArgs e)
        {
            level=0;
            SetChecked();
            StartGame();
        }

        private void miIntermediate_Click(object sender, System.EventArgs e)
        {
            level=1;
            SetChecked();
            StartGame();
        }

        private void miExpert_Click(object sender, System.EventArgs e)
        {
            level=2;
            SetChecked();
            StartGame();
        }

        private void miGenius_Click(object sender, System.EventArgs e)
        {
            level=3;
            SetChecked();
            StartGame();
        }

        /// <summary>
        /// Counts flagged and opened cells on the grid and combines them with the click counters
        /// and the elapsed time into per-second rates. While the clock runs it uses the live time,
        /// otherwise finalTime. Example: 50 clicks over 12345 ms gives 50*1000/12345 = 4.05
        /// clicks/sec, and 18 of 36 cells flagged or opened gives 50.00%.
        /// </summary>
        private void ShowStats()
        {
            statsDialog = new StatisticsDialog();
            int cellsMarked=0;
            int cellsSafed=0;
            for (int x = 0; x < gamePanel.gridPanel.XSize; x++)
            {
                for (int y = 0; y < gamePanel.gridPanel.YSize; y++)
                {
                    if (gamePanel.gridPanel.displayBlock[x, y] == NonosquareController.Flag) cellsMarked++;
                    if (gamePanel.gridPanel.displayBlock[x, y] == NonosquareController.Opened) cellsSafed++;
                }
            }
            int gameTime;
            if (statusPanel.clockRunning)
            {
                gameTime = statusPanel.ClockTimeMS;
            }
            else
            {
                gameTime = finalTime;
            }

            // The integer division by 10 truncates to hundredths before the division by 100.0:
            // 12345 ms becomes 1234 and then 12.34 seconds.
            statsDialog.lblTime.Text = "Time: " +
                String.Format("{0:0.00}", gameTime / 10 / 100.0) + " seconds";
            statsDialog.lblFlag.Text = "Flag: " + Convert.ToString(gamePanel.gridPanel.fClicks);
            statsDialog.lblSafe.Text = "Safe: " + Convert.ToString(gamePanel.gridPanel.sClicks);
            int totalClicks = gamePanel.gridPanel.fClicks + gamePanel.gridPanel.sClicks;
            statsDialog.lblTotal.Text = "Total: " + Convert.ToString(totalClicks);
            statsDialog.lblClicks.Text = "Clicks/sec: " +
                String.Format("{0:0.00}", ((double)totalClicks * 1000) / gameTime);


            statsDialog.lblSFlag.Text = "Flag: " + Convert.ToString(cellsMarked);
            statsDialog.lblSSafe.Text = "Safe: " + Convert.ToString(cellsSafed);
            int cellsTotal = cellsMarked + cellsSafed;
            double cellsPercent = (double)cellsTotal * 100 / (gamePanel.gridPanel.XSize * gamePanel.gridPanel.YSize);
            statsDialog.lblSTotal.Text = "Total: " + Convert.ToString(cellsTotal) + " (" +
                String.Format("{0:0.00}", cellsPercent) + "%)";
            statsDialog.lblSquares.Text = "Squares/sec: " +
                String.Format("{0:0.00}", 1000 * (double)cellsTotal / gameTime);

            statsDialog.ShowDialog(this);
        }

        /// <summary>
        /// Custom and tournament games have no table of their own, so the dialog opens on level 0
        /// for them.
        /// </summary>
        private void ShowHiScores()
        {
            highScoreDialog = new HiScoreDialog(hiScores);
            if (level < 4)
            {
                highScoreDialog.dispLevel = level;
            }
            else
            {
                highScoreDialog.dispLevel = 0;
            }
            highScoreDialog.ShowDialog(this);
        }

        /// <summary>
        /// A new dialog is created on each open, so the OK handler is attached only once; that
        /// handler reads the values and starts the game.
        /// </summary>
        private void miCustom_Click(object sender, System.EventArgs e)
        {
            customDialog = new CustomDialog(cX, cY, cMines);
            customDialog.btnOK.Click += new System.EventHandler(this.btnCustomDialog_Close_Click);
            customDialog.ShowDialog(this);
        }

        /// <summary>
        /// The dialog opens with the current tournament data; its download button fills
        /// tX/tY/tMines through btnTournDialog_GetInfo_Click, and OK starts the game.
        /// </summary>
        private void miTournament_Click(object sender, System.EventArgs e)
        {
            tournDialog = new TournDialog(tX, tY, tMines, tEndDate, tBest);
            tournDialog.btnOK.Click += new System.EventHandler(this.btnTournDialog_OK_Click);
            tournDialog.btnGetTourn.Click += new System.EventHandler(this.btnTournDialog_GetInfo_Click);
            tournDialog.ShowDialog(this);
        }

        private void miBestTimes_Click(object sender, System.EventArgs e)
        {
            ShowHiScores();
        }

        private void miGameStatistics_Click(object sender, System.EventArgs e)
        {
            ShowStats();
        }

        private void miExit_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The option handlers copy each check state into the grid or a property; LoadSettings
        /// relies on them when it sets Checked.
        /// </summary>
        private void miMarks_CheckedChanged(object sender, System.EventArgs e)
        {
            gamePanel.gridPanel.UseQMarks = miMarks.Checked;
        }

        private void miSwapButtons_CheckedChanged(object sender, System.EventArgs e)
        {
            gamePanel.gridPanel.SwapButtons = miSwapButtons.Checked;
        }

        private void miThickGridlines_CheckedChanged(object sender, System.EventArgs e)
        {
            gamePanel.gridPanel.ThickGrid = miThickGridlines.Checked;
            gamePanel.gridPanel.Invalidate();
        }

        private void miDisplayStatistics_CheckedChanged(object sender, System.EventArgs e)
        {
            DisplayStatistics = miDisplayStatistics.Checked;
        }

        private void miEditUserDetails_Click(object sender, System.EventArgs e)
        {
            inputAcctCodeDialog = new InputAcctCodeDialog();
            inputAcctCodeDialog.txtAcctCode.Text = acctCode;
            inputAcctCodeDialog.btnOK.Click += new System.EventHandler(this.btnInputAcctCodeDialog_OK_Click);
            inputAcctCodeDialog.ShowDialog(this);
        }

        /// <summary>
        /// Builds the encrypted score upload for finalTime and then either shows the URL or opens
        /// it, also writing it through SaveURL. Returns false without doing anything when the
        /// account code is not eight characters, and true otherwise.
        /// </summary>
        private bool UploadTime(bool getURLOnly)
        {
            if (this.acctCode.Length != 8)
            {
                MessageBox.Show(this, "Account code should be 8 characters long.", "Account code error");
                return false;
            }

            // Temporary substitution in the key, reverted at the end of the call after the URL is
            // built.
            uploadKey = uploadKey.Replace("jut", "ja");

            string CGIParams, cryptParams;
            string name = lastName;
            if (name.Length == 0) name = "Unknown";
            int checkSum;
            int v1 = 1;
            // Checksum over time, level, name and account code, reduced mod 797 into 0..796 and
            // padded to three digits. Example: 12345 ms on level 0 with the name "Unknown" starts
            // at 12*345 + (7-0) + 300 + 7 = 4454 before the per-character terms are added.
            checkSum = ((finalTime/1000)*(finalTime % 1000)) +
                (7 - level) + v1 * 300 + name.Length;
            for (int i = 0; i < name.Length; i++) checkSum += name[i] % 7;
            for (int i = 0; i < 8; i++) checkSum += this.acctCode[i] % 11;
            checkSum = checkSum % 797;
            string checkSumStr = String.Format("{0:000}", checkSum);
            // The time is stored as its complement, so 12345 ms gives 99987654, which stays eight
            // digits for times up to 99999999 ms.
            string timeStr = String.Format("{0:00000000}", 99999999 - finalTime);
            cryptParams = "02";
            cryptParams += "1";
            cryptParams += String.Format("{0:0}", level);
            // Account code and time digits are packed in swapped pairs: time string 99987654
            // yields the pieces 9954 and 7698, and account code ABCDEFGH yields CDAB and GHEF.
            cryptParams += this.acctCode.Substring(2, 2) + this.acctCode.Substring(0, 2);
            cryptParams += timeStr.Substring(0, 2) + timeStr.Substring(6, 2);
            cryptParams += timeStr.Substring(4, 2) + timeStr.Substring(2, 2);
            cryptParams += this.acctCode.Substring(6, 2) + this.acctCode.Substring(4, 2);
            // randStr is a string, so the numeric format has no effect and its four hex digits are
            // appended as they are; checkSumStr is likewise already three digits.
            cryptParams += String.Format("{0:0000}", randStr);
            cryptParams += String.Format("{0:000}", checkSumStr);
            // For a tournament the decoded tournament string is appended. The name dialog leading
            // here opens only for a faster tournament time, so that time becomes tBest.
            if (level == 5)
            {
                cryptParams += HexDecrypt(tCrypt, "TOURN_KEY_PLACEHOLDER");
                tBest = finalTime;
            }

            // The whole parameter string is XOR-encrypted into uppercase hex, twice its length.
            CGIParams = HexEncrypt(cryptParams, uploadKey);

            string url = "http://www.nonosweeper.example/cgi-bin/upload.cgi?";
			url += "name="+HexEncrypt(name, nameKey)+"&";
			url += "data="+CGIParams;
			SaveURL(url);
			// getURLOnly shows the URL for copying; otherwise the system's default handler opens
			// it.
			if (getURLOnly)
            {
                GetURLDialog d = new GetURLDialog();
                d.txtURL.Text = url;
				d.ShowDialog(this);
			}
			else
				System.Diagnostics.Process.Start(url);

            uploadKey = uploadKey.Replace("ja", "jut");

            return true;
        }

        /// <summary>
        /// Does nothing for an empty recording. Otherwise it rebuilds the board from the recorded
        /// size, mines and seed, disables input, restarts the clock and lets ReplayTimer feed the
        /// events. The white face background marks replay mode until StartGame resets it.
        /// </summary>
        private void StartReplay(Recording recording)
        {
            if (recording.record.Count > 0)
            {
                statusPanel.Face = (int)StatusPanel.FaceState.Normal;
                statusPanel.faceButton.BackColor=Color.White;
                gamePanel.InitGame(recording.xSize,
                    recording.ySize, recording.mines, recording.rndSeed);
                gamePanel.Enabled = false;
                statusPanel.StartTimer();
                gamePanel.gridPanel.replaying = true;
                replayItem = 0;
                ReplayTimer.Enabled = true;
            }
        }

        /// <summary>
        /// Stops the timer-driven replay and leaves the grid as it stands.
        /// </summary>
        private void EndReplay()
        {
            gamePanel.gridPanel.replaying = false;
            ReplayTimer.Enabled = false;
        }

        private void miVersionInformation_Click(object sender, System.EventArgs e)
        {
            VersionInfoDialog d = new VersionInfoDialog();
            d.lblVersion.Text = "Nonosweeper Pro "+d.lblVersion.Text;
            d.ShowDialog(this);
        }

        private void miHelp_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The help file is opened relative to the current directory; any failure only
                // shows a message.
                System.Diagnostics.Process.Start("Nonosweeper.chm");
            }
            catch (Exception)
            {
                MessageBox.Show("Could not open help file");
            }
        }

        private void miNonosweeperWebSite_Click(object sender, System.EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.nonosweeper.example/");
        }

        private void miBrameMexWebSite_Click(object sender, System.EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.bramemex.example/");
        }

        private void miUpload_CheckedChanged(object sender, EventArgs e)
        {
            Upload = miUpload.Checked;
        }

        private void miViewReplay_Click(object sender, EventArgs e)
        {
            // Refused while the clock runs, because a replay reinitialises the board the player is
            // using.
            if (statusPanel.clockRunning)
            {
                MessageBox.Show("Game still in progress!");
            }
            else
            {
                StartReplay(gamePanel.gridPanel.recording);
            }
        }

        /// <summary>
        /// File layout: two ASCII version bytes, then the BinaryFormatter form of the current
        /// recording, with every byte XOR-ed against the scrambled replay key. The data is built in
        /// memory first and then copied through XORCrypt, which rewinds both streams.
        /// </summary>
        private void miSaveReplay_Click(object sender, EventArgs e)
        {
            if (statusPanel.clockRunning)
            {
                MessageBox.Show("Game still in progress!");
            }
            else
            {
                try
                {
                    Stream filestream;
                    Stream cryptedStream;
                    SaveFileDialog dlDialog = new SaveFileDialog();
                    dlDialog.Filter = "replay files (*.rpl)|*.rpl|All files (*.*)|*.*";
                    dlDialog.FilterIndex = 1;
                    dlDialog.RestoreDirectory = true;

                    if (dlDialog.ShowDialog() == DialogResult.OK)
                    {
                        if ((filestream = dlDialog.OpenFile()) != null)
                        {
                            BinaryFormatter formatter = new BinaryFormatter();
                            cryptedStream = new MemoryStream();
                            // The loader accepts only this exact byte pair and rejects any other
                            // version.
                            string ver = "00";
                            cryptedStream.WriteByte(Convert.ToByte(ver[0]));
                            cryptedStream.WriteByte(Convert.ToByte(ver[1]));
                            formatter.Serialize(cryptedStream, gamePanel.gridPanel.recording);
                            XORCrypt(cryptedStream, filestream, ScrambleKey(replayKey));
                            cryptedStream.Close();
                            filestream.Close();
                        }
                    }
                }
                catch (Exception)
                {
                    // Any exception while opening, serializing or writing shows only this message.
                    MessageBox.Show("Error saving replay data");
                }
            }
        }

        /// <summary>
        /// Reverses the save format: it XOR-decrypts the whole file into memory, checks the two
        /// version bytes, then deserializes with ReplayBinder so only the recording's own types
        /// resolve. The grid's recording is replaced only when the version matches, and the replay
        /// starts after both streams are closed.
        /// </summary>
        private void miLoadReplay_Click(object sender, EventArgs e)
        {
            Stream filestream = null;
            try
            {
                Recording rec;

                OpenFileDialog dlDialog = new OpenFileDialog();
                dlDialog.Filter = "replay files (*.rpl)|*.rpl|All files (*.*)|*.*";
                dlDialog.FilterIndex = 1;
                dlDialog.RestoreDirectory = true;

                if (dlDialog.ShowDialog() == DialogResult.OK)
                {
                    if ((filestream = dlDialog.OpenFile()) != null)
                    {
                        bool reqReplay = false;
                        BinaryFormatter formatter = new BinaryFormatter();
                        formatter.Binder = new ReplayBinder();
                        Stream cryptedStream = new MemoryStream();
                        XORCrypt(filestream, cryptedStream, ScrambleKey(replayKey));
                        // XORCrypt leaves the output stream at its end, so it is rewound before
                        // the header is read.
                        cryptedStream.Position = 0;
                        if (Convert.ToString(Convert.ToChar(cryptedStream.ReadByte())) +
                            Convert.ToString(Convert.ToChar(cryptedStream.ReadByte())) == "00")
                        {
                            rec = (Recording)(formatter.Deserialize(cryptedStream));
                            gamePanel.gridPanel.recording = rec;
                            reqReplay = true;
                        }
                        else
                        {
                            MessageBox.Show("Wrong file version");
                        }
                        cryptedStream.Close();
                        filestream.Close();
                        if (reqReplay)
                        {
                            StartReplay(gamePanel.gridPanel.recording);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Types rejected by ReplayBinder and malformed data both end here.
                if (filestream != null) filestream.Close();
                MessageBox.Show("Error loading replay data");
            }
        }

        /// <summary>
        /// Reads the ini file from the app-data folder, falling back to the current directory, and
        /// applies each line in the order SaveSettings writes it. If the first line has two tokens
        /// starting with the header word, its second token is the version ver; otherwise ver stays
        /// 0 and that first line is the settings line. Later blocks are read only when ver is high
        /// enough. Returns false for a missing file or any exception, keeping whatever was applied
        /// before the failure.
        /// </summary>
        private bool LoadSettings()
        {
            const string iniFile = "Nonosweeper.ini";
            const string iniFileDir = "Nonosweeper";
            const string pwKey = "Grouting";
            string progPath;
            string fileName;
            double ver=0;

            progPath = Environment.CurrentDirectory;
            string appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            fileName = appDataFolder + "\\" + iniFileDir + "\\" + iniFile;
            if (!File.Exists(fileName))
            {
                fileName = progPath + "\\" + iniFile;
                if (!File.Exists(fileName)) return false;
            }
            StreamReader FromFile = null;
            try
            {
				FromFile = new StreamReader(fileName);
                // Split with no arguments splits on whitespace, so tokens are separated by the
                // spaces SaveSettings writes.
                string[] lineArray = FromFile.ReadLine().Split();
                if (lineArray.Length==2 && lineArray[0]=="Nonosweeper")
                {
                    ver = Convert.ToDouble(lineArray[1]);
                    lineArray = FromFile.ReadLine().Split();
                }
                
                // Settings line tokens are level, swap buttons, upload, marks, custom width,
                // height, mines and, from version 14, display statistics. Setting Checked fires
                // the CheckedChanged handlers that copy these into the grid and the properties.
                level = Convert.ToInt32(lineArray[0]);
                SetChecked();

				miSwapButtons.Checked = lineArray[1] == "1";
				miUpload.Checked = lineArray[2] == "1";
				miMarks.Checked = lineArray[3] == "1";

				cX = Convert.ToInt32(lineArray[4]);
				cY = Convert.ToInt32(lineArray[5]);
				cMines = Convert.ToInt32(lineArray[6]);

                if (ver >= 14)
                {
                    miDisplayStatistics.Checked = (lineArray[7] == "1");
                }
                else
                {
                    // Files below version 14 lack the eighth token, so statistics default to on.
                    miDisplayStatistics.Checked = true;
                }

                // This block and the next compare ver*10 with 11 and 12, while the others compare
                // ver itself; a saved version of 21 passes every test and a headerless file (ver
                // 0) passes none.
                if ((int)(ver*10) >= 11)
                {
                    lastName = FromFile.ReadLine();
                    if (ver >= 13)
                    {
                        // The tournament string is decoded at once, so tX/tY/tMines are ready when
                        // the constructor calls StartGame.
                        tCrypt = FromFile.ReadLine();
						ScanCode();
                        tEndDate = FromFile.ReadLine();
                    }

					// A blank line means no saved account code; a missing line makes ReadLine
					// return null, and the Length access throws into the catch.
					string encStr = FromFile.ReadLine();
					if (encStr.Length > 0)
						acctCode = HexDecrypt(encStr, pwKey);
                }

                if ((int)(ver * 10) >= 12)
                {
                    lineArray = FromFile.ReadLine().Split();

                    // Only the first token of this line is read back.
                    miThickGridlines.Checked = lineArray[0] == "1";

                }
                if (ver >= 13)
                {
                    lineArray = FromFile.ReadLine().Split();
                    tBest = Convert.ToInt32(lineArray[0]);
                    // Zero or negative stored times reset to the no-best marker.
                    if (tBest < 1) tBest = 999999;
                }
                if (ver >= 20)
                {
                    string s;
                    s = FromFile.ReadLine();
                    // Block size and skin come last; ApplySkin throws for an index outside
                    // skinList, which the catch turns into false.
                    gamePanel.BlockSize = Convert.ToInt32(s);
                    SetBlockSizeChecked();
                    s = FromFile.ReadLine();
                    ApplySkin(Convert.ToInt32(s));
                    SetSkinChecked();
                }

				FromFile.Close();
            }
            catch (Exception)
            {
                if (FromFile != null) FromFile.Close();
                return false;
            };
            return true;
        }

        /// <summary>
        /// Writes the ini file to the app-data folder, creating the folder first, in the exact line
        /// order LoadSettings expects. The header version is 21, so the loader reads every block.
        /// Returns false on any exception.
        /// </summary>
        private bool SaveSettings()
        {
            const string iniFile = "Nonosweeper.ini";
            const string iniFileDir = "Nonosweeper";
            const string pwKey = "Grouting";
            string fileName;
            string appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            fileName = appDataFolder + "\\" + iniFileDir + "\\" + iniFile;
            string oString;

            try
            {
                if (!Directory.Exists(appDataFolder + "\\" + iniFileDir))
                {
                    Directory.CreateDirectory(appDataFolder + "\\" + iniFileDir);
                }
                StreamWriter ToFile = new StreamWriter(fileName);
                ToFile.WriteLine("Nonosweeper 21");
                
                // Booleans are written as 0 or 1 through Convert.ToByte, matching the == "1" tests
                // in the loader.
                oString = level.ToString() + " ";
                oString += Convert.ToString(Convert.ToByte(gamePanel.gridPanel.SwapButtons)) + " ";
                oString += Convert.ToString(Convert.ToByte(Upload)) + " ";
                oString += Convert.ToString(Convert.ToByte(gamePanel.gridPanel.UseQMarks)) + " ";
                oString += Convert.ToString(cX) + " ";
                oString += Convert.ToString(cY) + " ";
                oString += Convert.ToString(cMines) + " ";
                oString += Convert.ToString(Convert.ToByte(DisplayStatistics));
                ToFile.WriteLine(oString);

                ToFile.WriteLine(lastName);

				// A null tCrypt or tEndDate writes an empty line, keeping the later lines in
				// place.
				ToFile.WriteLine(tCrypt);
				ToFile.WriteLine(tEndDate);

                // Only a full eight-character code is stored, encrypted to hex; otherwise a blank
                // line holds its place.
                if (acctCode.Length==8)
                {
                    ToFile.WriteLine(HexEncrypt(acctCode,pwKey));
                }
                else
                {
                    ToFile.WriteLine();
                }

                oString = Convert.ToString(Convert.ToByte(gamePanel.gridPanel.ThickGrid)) + " ";
                oString += Convert.ToString(Convert.ToByte(gamePanel.gridPanel.BlanksWhite));
                ToFile.WriteLine(oString);

                ToFile.WriteLine(tBest.ToString());
                ToFile.WriteLine(gamePanel.BlockSize.ToString());
                ToFile.WriteLine(currentSkin.ToString());

				ToFile.Close();
            }
            catch (Exception)
            {
                return false;
            }
	        return true;
        }

        /// <summary>
        /// Overwrites a text file in the same app-data folder with the given URL; returns false on
        /// any exception.
        /// </summary>
        private bool SaveURL(string txt)
        {
            const string iniFile = "LastURL.txt";
            const string iniFileDir = "Nonosweeper";
            string fileName;
            string appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            fileName = appDataFolder + "\\" + iniFileDir + "\\" + iniFile;

			try
            {
	            if (!Directory.Exists(appDataFolder+"\\"+iniFileDir))
	            {
		            Directory.CreateDirectory(appDataFolder+"\\"+iniFileDir);
	            }
				StreamWriter ToFile = new StreamWriter(fileName);
				ToFile.WriteLine(txt);
				ToFile.Close();
            }
            catch (Exception)
            {
                return false;
            }
	        return true;
        }

		public static string SwapChars(string txt, int index1, int index2)
        {
            string s = txt;
            s.Remove(index1);
            s.Insert(index1, txt.Substring(index2, 1));
            s.Remove(index2);
            s.Insert(index2, txt.Substring(index1, 1));
            return s;
        }

        /// <summary>
        /// Derives the replay file key; save and load both call it with replayKey, so the XOR stays
        /// symmetric. An empty key is returned unchanged, which also keeps the modulo operations
        /// from dividing by zero.
        /// </summary>
        public static string ScrambleKey(string key)
        {
            string k = key;
            if (key.Length > 0)
            {
                k = SwapChars(k, 7 % key.Length, 13 % key.Length);
                k = SwapChars(k, 3 % key.Length, 12 % key.Length);
                k = HexEncrypt(key, "Tohex");
            }
            return k;
			
        }

        /// <summary>
        /// XORs each byte of streamIn with the key characters in turn, cycling through key, and
        /// writes the result to streamOut, so the same call both scrambles and unscrambles. Both
        /// streams are rewound to 0 and must be seekable; an empty key throws on the first byte
        /// through modulo by zero. Returns the byte count. Example: with key "ab", bytes 00 00 00
        /// become 61 62 61.
        /// </summary>
        public static int XORCrypt(Stream streamIn, Stream streamOut, string key)
        {
	        streamIn.Position = 0;
	        streamOut.Position = 0;
	        int b = streamIn.ReadByte();
	        int pos = 0;
	        while (b != -1)
	        {
                streamOut.WriteByte((byte)(b ^ key[pos%key.Length]));
		        b=streamIn.ReadByte();
		        pos++;
	        }
	        return pos;
        }



        /// <summary>
        /// XORs each character with the key character at the same position modulo the key length,
        /// writes each result as two hex digits and uppercases the whole string. Example: "A"
        /// (0x41) with key "B" (0x42) gives 0x03, written "03". HexDecrypt reverses this with the
        /// same key.
        /// </summary>
        public static string HexEncrypt(string strIn, string strKey)
        {
	        StringBuilder builder = new StringBuilder();
	        for (int pos = 0; pos < strIn.Length; pos++)
	        {
		        builder.AppendFormat("{0:x2}",(strIn[pos] ^ strKey[pos%strKey.Length]));
	        }
	        return builder.ToString().ToUpper();
        }

        /// <summary>
        /// Reads the input two hex digits at a time, so it expects an even length; each byte is
        /// XOR-ed with key character pos/2 modulo the key length. Example: "03" with key "B" gives
        /// 0x03 ^ 0x42 = 0x41, the character A. Invalid hex or an odd length throws.
        /// </summary>
        public static string HexDecrypt(string strIn, string strKey)
        {
            string s=String.Empty;
	        for (int pos = 0; pos < strIn.Length; pos+=2 )
	        {
                byte b = Convert.ToByte(int.Parse(strIn.Substring(pos, 2), System.Globalization.NumberStyles.HexNumber));
                s = s + Convert.ToString((char)(b ^ strKey[(pos/2)%strKey.Length]));
	        }
	        return s;
        }


		/// <summary>
		/// Decodes tCrypt and splits it at fixed positions: index 1 must be a digit, 2-3 give the
		/// width, 4-5 the height, 6-8 the mine count and 9-10 a two-character code, so at least 11
		/// decoded characters are needed, which a 22-digit hex string gives. Example: decoded
		/// "x12015148AB" yields a 20 by 15 board with 148 mines and code AB. An empty tCrypt keeps
		/// the previous values.
		/// </summary>
		private void ScanCode()
		{
            if (tCrypt.Length > 0)
            {
                string s = HexDecrypt(tCrypt, "TOURN_KEY_PLACEHOLDER");
                Convert.ToInt32(s.Substring(1, 1));
                tX = Convert.ToInt32(s.Substring(2, 2));
                tY = Convert.ToInt32(s.Substring(4, 2));
                tMines = Convert.ToInt32(s.Substring(6, 3));
                tCode = s.Substring(9, 2);
            }
		}

        /// <summary>
        /// Each size item stores the size in gamePanel, repaints the form with its children and
        /// updates the checks.
        /// </summary>
        private void miVerySmall_Click(object sender, EventArgs e)
        {
            gamePanel.BlockSize = NewBlockSize.VerySmall;
            this.Invalidate(true);
            statusPanel.Invalidate();
            SetBlockSizeChecked();
        }

        private void miBlockSmall_Click(object sender, EventArgs e)
        {
            gamePanel.BlockSize = NewBlockSize.Small;
            this.Invalidate(true);
            SetBlockSizeChecked();
        }

        private void miBlockNormal_Click(object sender, EventArgs e)
        {
            gamePanel.BlockSize = NewBlockSize.Normal;
            this.Invalidate(true);
            SetBlockSizeChecked();
        }

        private void miBlockLarge_Click(object sender, EventArgs e)
        {
            gamePanel.BlockSize = NewBlockSize.Large;
            this.Invalidate(true);
            SetBlockSizeChecked();
        }

        private void miBlockVeryLarge_Click(object sender, EventArgs e)
        {
            gamePanel.BlockSize = NewBlockSize.VeryLarge;
            this.Invalidate(true);
            SetBlockSizeChecked();
        }

        private void miSkinStandard_Click(object sender, EventArgs e)
        {
            ApplySkin(0);
            SetSkinChecked();
        }
        private void miSkinClassic_Click(object sender, EventArgs e)
        {
            ApplySkin(1);
            SetSkinChecked();
        }

        private void miSkinBlanksWhite_Click(object sender, EventArgs e)
        {
            ApplySkin(2);
            SetSkinChecked();
        }
        private void miSkinWood_Click(object sender, EventArgs e)
        {
            ApplySkin(3);
            SetSkinChecked();
        }

        private void miSkinMarble_Click(object sender, EventArgs e)
        {
            ApplySkin(4);
            SetSkinChecked();
        }

        private void miSkinGreen_Click(object sender, EventArgs e)
        {
            ApplySkin(5);
            SetSkinChecked();
        }

        private void miSkinSilver_Click(object sender, EventArgs e)
        {
            ApplySkin(6);
            SetSkinChecked();
        }

        /// <summary>
        /// Publishes the chosen skin through Globals.skin for all painting code, then repaints;
        /// skinNo must be 0 to 6 or the list index throws.
        /// </summary>
        private void ApplySkin(int skinNo)
        {
            currentSkin = skinNo;
            Globals.skin = skinList[currentSkin];
            this.Invalidate(true);
            // Face is assigned its own value so that its setter runs again under the new skin.
            statusPanel.Face = statusPanel.Face;
        }

        /// <summary>
        /// Positions in this list are the skin numbers used by the menu handlers and the settings
        /// file.
        /// </summary>
        List<Skin> skinList = new List<Skin>();
        /// <summary>
        /// Builds seven skins in index order: standard, classic, classic with white cleared cells,
        /// wood, marble, green and silver. OnPaint draws skins with a BGImage as a texture and the
        /// others as a diagonal gradient from BGStartColor to BGEndColor. This must run before the
        /// first ApplySkin.
        /// </summary>
        private void SetSkins()
        {
            Skin sk;

            sk = new Skin();
            {
                sk.BGImage = Images.metal;
                sk.HighlightColor = Color.FromArgb(143, 143, 143);
                sk.BlockStartColor = Color.FromArgb(110, 110, 210);
                sk.BlockEndColor = Color.FromArgb(220, 220, 255);
                sk.BlockBackColor = Color.FromArgb(50, 50, 150);
                sk.BlockRimColor = Color.FromArgb(230, 230, 255);
                sk.BlockPenColor = sk.BlockRimColor;
                sk.ClearedStartColor = Color.FromArgb(231, 231, 231);
                sk.ClearedEndColor = Color.White;
                sk.FaceImage1 = Images.face1_B;
                sk.FaceImage2 = Images.face2_B;
                sk.FaceImage3 = Images.face3_B;
                sk.FaceImage4 = Images.face4_B;
            }
            skinList.Add(sk);

            sk = new Skin();
            {
                // System colours make the classic skins follow the desktop theme.
                sk.BGStartColor = SystemColors.Control;
                sk.BGEndColor = SystemColors.Control;
                sk.HighlightColor = SystemColors.ControlDark;
                sk.BlockStartColor = SystemColors.Control;
                sk.BlockEndColor = SystemColors.Control;
                sk.BlockBackColor = SystemColors.ControlDark;
                sk.BlockRimColor = Color.White;
                sk.BlockPenColor = SystemColors.ControlLight;
                sk.ClearedStartColor = SystemColors.Control;
                sk.ClearedEndColor = SystemColors.Control;
                sk.FaceImage1 = Images.face1;
                sk.FaceImage2 = Images.face2;
                sk.FaceImage3 = Images.face3;
                sk.FaceImage4 = Images.face4;
            }
            skinList.Add(sk);

            sk = new Skin();
            {
                sk.BGStartColor = SystemColors.Control;
                sk.BGEndColor = SystemColors.Control;
                sk.HighlightColor = SystemColors.ControlDark;
                sk.BlockStartColor = SystemColors.Control;
                sk.BlockEndColor = SystemColors.Control;
                sk.BlockBackColor = SystemColors.ControlDark;
                sk.BlockRimColor = Color.White;
                sk.BlockPenColor = SystemColors.ControlLight;
                // White cleared cells are the only difference from the previous skin.
                sk.ClearedStartColor = Color.White;
                sk.ClearedEndColor = Color.White;
                sk.FaceImage1 = Images.face1;
                sk.FaceImage2 = Images.face2;
                sk.FaceImage3 = Images.face3;
                sk.FaceImage4 = Images.face4;
            }
            skinList.Add(sk);


            sk = new Skin();
            {
                sk.BGImage = Images.wood;
                sk.HighlightColor = Color.FromArgb(160, 100, 80);
                sk.BlockStartColor = Color.FromArgb(180, 110, 80);
                sk.BlockEndColor = Color.FromArgb(255, 205, 175);
                sk.BlockBackColor = Color.FromArgb(160, 100, 80);
                sk.BlockRimColor = Color.FromArgb(255, 205, 175);
                sk.BlockPenColor = sk.BlockRimColor;
                sk.ClearedStartColor = Color.FromArgb(240, 210, 140);
                sk.ClearedEndColor = Color.FromArgb(240, 210, 140);
                sk.FaceImage1 = Images.face1_B;
                sk.FaceImage2 = Images.face2_B;
                sk.FaceImage3 = Images.face3_B;
                sk.FaceImage4 = Images.face4_B;
            }
            skinList.Add(sk);
                
            sk = new Skin();
            {
                sk.BGImage = Images.marb010;
                sk.HighlightColor = Color.FromArgb(180, 100, 120);
                sk.BlockStartColor = Color.FromArgb(190, 170, 180);
                sk.BlockEndColor = Color.FromArgb(255, 240, 190);
                sk.BlockBackColor = Color.FromArgb(150, 110, 110);
                sk.BlockRimColor = Color.FromArgb(250, 210, 210);
                sk.BlockPenColor = sk.BlockRimColor;
                sk.ClearedStartColor = Color.FromArgb(230, 230, 190);
                sk.ClearedEndColor = Color.FromArgb(255, 255, 240);
                sk.FaceImage1 = Images.face1_B;
                sk.FaceImage2 = Images.face2_B;
                sk.FaceImage3 = Images.face3_B;
                sk.FaceImage4 = Images.face4_B;
            }
            skinList.Add(sk);

            sk = new Skin();
            {
                sk.BGStartColor = Color.FromArgb(80, 210, 100);
                sk.BGEndColor = Color.FromArgb(200, 255, 200);
                sk.HighlightColor = Color.FromArgb(100, 180, 120);
                sk.BlockStartColor = Color.FromArgb(180, 240, 180);
                sk.BlockEndColor = Color.FromArgb(0, 200, 0);
                sk.BlockBackColor = Color.FromArgb(50, 150, 50);
                sk.BlockRimColor = Color.FromArgb(80, 230, 80);
                sk.BlockPenColor = sk.BlockRimColor;
                sk.ClearedStartColor = Color.FromArgb(150, 210, 150);
                sk.ClearedEndColor = Color.FromArgb(180, 250, 180);
                sk.FaceImage1 = Images.face1_B;
                sk.FaceImage2 = Images.face2_B;
                sk.FaceImage3 = Images.face3_B;
                sk.FaceImage4 = Images.face4_B;
            }
            skinList.Add(sk);

            sk = new Skin();
            {
                sk.BGStartColor = Color.FromArgb(255, 255, 255);
                sk.BGEndColor = Color.FromArgb(190, 190, 190);
                sk.HighlightColor = Color.FromArgb(150, 150, 150);
                sk.BlockStartColor = Color.FromArgb(180, 180, 180);
                sk.BlockEndColor = Color.FromArgb(250, 250, 250);
                sk.BlockBackColor = Color.FromArgb(250, 250, 250);
                sk.BlockRimColor = Color.FromArgb(150, 150, 150);
                sk.BlockPenColor = Color.FromArgb(150, 150, 150);
                sk.ClearedStartColor = Color.FromArgb(160, 160, 160);
                sk.ClearedEndColor = Color.FromArgb(200, 200, 200);
                sk.FaceImage1 = Images.face1_B;
                sk.FaceImage2 = Images.face2_B;
                sk.FaceImage3 = Images.face3_B;
                sk.FaceImage4 = Images.face4_B;
            }
            skinList.Add(sk);
        }

        /// <summary>
        /// Replaces the best times with a new empty set, shows the top entry of the first three
        /// levels and saves at once.
        /// </summary>
        private void btHighScoreDialog_Reset_Click(object sender, System.EventArgs e)
        {
			hiScores = new HiScores(4,10);
			oldHighScoreDialog.lblBTime.Text=String.Format("{0:0.00}",hiScores.table[0].record[0].time/10/100.0)+" Seconds";
			oldHighScoreDialog.lblBName.Text=hiScores.table[0].record[0].name;
			oldHighScoreDialog.lblITime.Text=String.Format("{0:0.00}",hiScores.table[1].record[0].time/10/100.0)+" Seconds";
			oldHighScoreDialog.lblIName.Text=hiScores.table[1].record[0].name;
			oldHighScoreDialog.lblETime.Text=String.Format("{0:0.00}",hiScores.table[2].record[0].time/10/100.0)+" Seconds";
			oldHighScoreDialog.lblEName.Text=hiScores.table[2].record[0].name;
			hiScores.SaveHiScores();
        }

        private void statusPanel1_FaceButtonClicked(object sender, System.EventArgs e)
        {
            // Ignored during replays. While a game runs and MinesLeft is 0, the face reveals the
            // remaining cells instead of starting a new game.
            if (!gamePanel.gridPanel.replaying)
            {
                if (statusPanel.clockRunning && gamePanel.gridPanel.MinesLeft == 0)
                {
                    // Reveal unflagged mines
                    gamePanel.gridPanel.RevealUnflagged();
                }
                else
                {
                    StartGame();
                }
            }
        }

		/// <summary>
		/// Keeps the panels stacked under the menu and sizes the form to fit the game panel.
		/// Example: a game panel 100 pixels wide is widened to 140, the status panel becomes 132,
		/// and the client width becomes the game panel's right edge plus one.
		/// </summary>
		private void gamePanel_Resize(object sender, System.EventArgs e)
		{
            statusPanel.Location = new Point(this.ClientRectangle.Left + 8, menuStrip1.Bottom + 8);
            gamePanel.Location = new Point(this.ClientRectangle.Left + 5, statusPanel.Bottom + 5);
            if (gamePanel.Width < 140) gamePanel.Width = 140;
            statusPanel.Width = gamePanel.Width - 8;
            ClientSize = new System.Drawing.Size(gamePanel.Right+1, gamePanel.Bottom+1);
            this.Invalidate();
		}

        /// <summary>
        /// MinesLeft goes negative when more cells are flagged than there are mines, so the counter
        /// is clamped at 0; the AllMarked face appears only at exactly zero and only while the
        /// clock runs.
        /// </summary>
        private void gamePanel_GridUpdated(object sender, EventArgs e)
        {
            statusPanel.Mines = Math.Max(gamePanel.gridPanel.MinesLeft, 0);
            if (statusPanel.clockRunning)
            {
                if (gamePanel.gridPanel.MinesLeft == 0)
                {
                    statusPanel.Face = (int)StatusPanel.FaceState.AllMarked;
                }
                else
                {
                    statusPanel.Face = (int)StatusPanel.FaceState.Normal;
                }
            }
        }

        /// <summary>
        /// Stops the clock only if it is running. A replay takes its time from the recording; a
        /// live game reads the clock and stores that time in the recording, so a later replay
        /// reports the same value. Times ending in 999 ms drop to 998: 12999 becomes 12998.
        /// </summary>
        private void gamePanel_LoseGame(object sender, EventArgs e)
        {
            if (statusPanel.clockRunning)
            {
                statusPanel.StopTimer();
                statusPanel.Face = (int)StatusPanel.FaceState.Lost;
                gamePanel.Enabled = false;
            }
            if (gamePanel.gridPanel.replaying)
            {
                EndReplay();
                finalTime = gamePanel.gridPanel.recording.finalTime;
            }
            else
            {
                finalTime = statusPanel.ClockTimeMS;
                if ((finalTime % 1000) == 999) finalTime=finalTime-1;
                gamePanel.gridPanel.recording.finalTime = finalTime;
            }
        }

        /// <summary>
        /// Stops play. For a replay it ends the replay and reports the recorded time. For a live
        /// game it fixes finalTime the same way as a loss, draws a fresh randStr, shows statistics
        /// if enabled and asks for a name when the time qualifies.
        /// </summary>
        private void gamePanel_WinGame(object sender, EventArgs e)
        {
            statusPanel.StopTimer();
            statusPanel.Face = (int)StatusPanel.FaceState.Won;
            gamePanel.Enabled = false;
            if (gamePanel.gridPanel.replaying)
            {
                EndReplay();
                finalTime = gamePanel.gridPanel.recording.finalTime;
                string s = "Grid completed in " + String.Format("{0:0.00}", finalTime / 10 / 100.00) + " seconds";
                MessageBox.Show(this, s, "Completion time");
            }
            else
            {
                finalTime = statusPanel.ClockTimeMS;
                if ((finalTime % 1000) == 999) finalTime=finalTime-1;
                gamePanel.gridPanel.recording.finalTime = finalTime;

                System.Random r = new System.Random();
                // Next(65535) gives 0 to 65534, written as four uppercase hex digits; 255 becomes
                // 00FF.
                randStr = String.Format("{0:X4}", r.Next(65535));

                if (DisplayStatistics)
                {
                    ShowStats();
                }
                // Times are compared in hundredths. A time qualifies if it beats tBest in a
                // tournament, or, on levels 0 to 3, beats the table's last entry; on levels 0 to 3
                // any time qualifies when Upload is on. Example: 12345 against a last entry of
                // 12349 compares 1234 with 1234, which is not faster. Custom games never open the
                // dialog.
                if ((level == 5 && (finalTime / 10) < (tBest / 10)) ||
                    (level < 4 && ((finalTime / 10) < 
                    (hiScores.table[level].record[hiScores.table[level].record.Length - 1].time / 10) || Upload)))
                {
                        enterNameDialog = new EnterNameDialog();
                        enterNameDialog.Text = "Completion time: " + String.Format("{0:0.00}",
                                finalTime / 10 / 100.0) + " seconds";
                        enterNameDialog.txtName.Text = this.lastName;
                        enterNameDialog.txtAcctCode.Text = this.acctCode;
                        enterNameDialog.btnOK.Click += new System.EventHandler(this.btnEnterNameDialog_OK_Click);
                        enterNameDialog.btnGetURL.Click += new System.EventHandler(this.btnEnterNameDialog_GetURL_Click);
                        enterNameDialog.btnUpload.Click += new System.EventHandler(this.btnEnterNameDialog_Upload_Click);
                        enterNameDialog.ShowDialog(this);
                }
            }
        }

        /// <summary>
        /// Stores the typed name and account code. Levels 0 to 3 then get a table entry, with an
        /// empty name recorded as Anonymous, and the table is shown.
        /// </summary>
        private void btnEnterNameDialog_OK_Click(object sender, System.EventArgs e)
        {
            this.lastName = enterNameDialog.txtName.Text;
            this.acctCode = enterNameDialog.txtAcctCode.Text;
			if (level < 4)
            {
                if (lastName.Length > 0)
                {
                    hiScores.InsertHiScore(lastName, finalTime, level);
                }
                else
                {
                    hiScores.InsertHiScore("Anonymous", finalTime, level);
                }
				ShowHiScores();
            }
            enterNameDialog.Close();
        }

        /// <summary>
        /// The dialog stays open so the player can still press OK; UploadTime itself reports a
        /// wrong account code length.
        /// </summary>
        private void btnEnterNameDialog_Upload_Click(object sender, System.EventArgs e)
        {
            this.lastName = enterNameDialog.txtName.Text;
            this.acctCode = enterNameDialog.txtAcctCode.Text;
            UploadTime(false);
        }

        private void btnEnterNameDialog_GetURL_Click(object sender, System.EventArgs e)
        {
            this.lastName = enterNameDialog.txtName.Text;
            this.acctCode = enterNameDialog.txtAcctCode.Text;
            UploadTime(true);
        }

        /// <summary>
        /// The score is inserted and the dialog closed only when no upload was asked for or the
        /// upload call returned true.
        /// </summary>
        private void btnOldEnterNameDialog_OK_Click(object sender, System.EventArgs e)
        {
            Upload = oldEnterNameDialog.chkUpload.Checked;
            lastName = oldEnterNameDialog.txtName.Text;
            if (!Upload || UploadTime(false))
            {
                if (lastName.Length > 0)
                {
                    hiScores.InsertHiScore(lastName, finalTime, level);
                }
                else
                {
                    hiScores.InsertHiScore("Anonymous", finalTime, level);
                }
                oldEnterNameDialog.Close();
                ShowHiScores();
            }
        }

        /// <summary>
        /// A code of the wrong length keeps the dialog open with a message; a valid one is stored
        /// and the edit page opens with the code hex-encrypted.
        /// </summary>
        private void btnInputAcctCodeDialog_OK_Click(object sender, System.EventArgs e)
        {
            if (inputAcctCodeDialog.txtAcctCode.Text.Length != 8)
            {
                MessageBox.Show(this, "Account code should be 8 characters long.", "Account code error");
            }
            else
            {
                acctCode = inputAcctCodeDialog.txtAcctCode.Text;
                string url = "http://www.nonosweeper.example/cgi-bin/edituser.cgi?account=" + HexEncrypt(acctCode, nameKey);
                System.Diagnostics.Process.Start(url);
                inputAcctCodeDialog.Close();
            }
        }

        /// <summary>
        /// Reads the custom size and caps mines at one fewer than the cell count, so 10 by 10 with
        /// 120 mines becomes 99, then switches to the custom level.
        /// </summary>
        private void btnCustomDialog_Close_Click(object sender, System.EventArgs e)
        {
            cX = Convert.ToInt32(customDialog.numWidth.Value);
            cY = Convert.ToInt32(customDialog.numHeight.Value);
            cMines = Convert.ToInt32(customDialog.numMines.Value);
            if (cMines >= cX * cY) cMines = cX * cY - 1;
            level = 4;
            customDialog.Close();
            SetChecked();
            StartGame();
        }

        /// <summary>
        /// tX stays 0 until a tournament string has been decoded, so OK does nothing before the
        /// details are known.
        /// </summary>
        private void btnTournDialog_OK_Click(object sender, System.EventArgs e)
        {
            if (tX > 0)
            {
                level = 5;
                tournDialog.Close();
                SetChecked();
                StartGame();
            }
        }

        /// <summary>
        /// Downloads the current tournament string and end date as two lines. The string must be 22
        /// characters; a new one resets tBest to the no-best marker, while an identical one is only
        /// reported as current. Any exception, from the network or from decoding, shows the same
        /// message.
        /// </summary>
        private void btnTournDialog_GetInfo_Click(object sender, System.EventArgs e)
        {
            string oldCrypt = tCrypt;
            try
            {
                StreamReader sr = new StreamReader(WebRequest.Create("http://www.nonosweeper.example/cgi-bin/tourncode.cgi").GetResponse().GetResponseStream());
                tCrypt = sr.ReadLine();
                tEndDate = sr.ReadLine();
                sr.Close();
                if (tCrypt.Length != 22)
                {
                    MessageBox.Show("Error in tournament data");
                }
                else
                {
                    ScanCode();
                    if (tCrypt == oldCrypt)
                    {
                        MessageBox.Show(this, "Tournament info is up-to-date");
                    }
                    else
                    {
                        tBest = 999999;
                    }
                    tournDialog.lblWidthVal.Text = tX.ToString();
                    tournDialog.lblHeightVal.Text = tY.ToString();
                    tournDialog.lblMinesVal.Text = tMines.ToString();
                    tournDialog.lblEndDate.Text = tEndDate;
                    tournDialog.lblBest.Text = "";
                }
            }
            catch (Exception)
            {
                MessageBox.Show(this, "Unable to download details from Nonosweeper.example. Please check your internet connection, firewall settings etc.");
            }
        }

		private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Settings, including the current level, size and skin, are written each time the form
			// closes.
			SaveSettings();
		}

        /// <summary>
        /// Plays every recorded event whose time is earlier than the current clock and stops at the
        /// first later one or at the end of the list. Example: at 1500 ms, with events at 200, 900
        /// and 1600 ms, the first two run and replayItem becomes 2. Once the list is used up, ticks
        /// do nothing until EndReplay stops the timer.
        /// </summary>
        private void ReplayTimer_Tick(object sender, EventArgs e)
        {
            Recording rec = gamePanel.gridPanel.recording;
            bool ok = false;
            while (!ok)
            {
                if (replayItem >= rec.record.Count) ok = true;
                else if (rec.record[replayItem].time.TotalMilliseconds >= statusPanel.ClockTimeMS) ok = true;

                if (!ok)
                {
                    // Flag, release and toggle events all go through FlagButton, clicks through
                    // OpenButton, and the end-game event reveals unflagged cells; any other type
                    // is skipped but still consumed.
                    if (rec.record[replayItem].clickType == Recording.Flagged ||
                        rec.record[replayItem].clickType == Recording.Released ||
                        rec.record[replayItem].clickType == Recording.Toggled)
                    {
                        gamePanel.gridPanel.FlagButton(rec.record[replayItem].blX, rec.record[replayItem].blY);
                    }
                    else if (rec.record[replayItem].clickType == Recording.Clicked)
                    {
                        gamePanel.gridPanel.OpenButton(rec.record[replayItem].blX, rec.record[replayItem].blY);
                    }
                    else if (rec.record[replayItem].clickType == Recording.EndGame)
                    {
                        gamePanel.gridPanel.RevealUnflagged();
                    }
                    replayItem++;
                }
            }
        }

        private void MainForm_Resize(object sender, EventArgs e)
        {
            Invalidate(true);
        }

        /// <summary>
        /// Paints the form background behind the panels from the active skin. A zero-sized client
        /// area, as when minimized, is skipped because a gradient brush cannot be built over an
        /// empty rectangle. Two white strips, 2 pixels wide, are then drawn along the left edge and
        /// just below the menu.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (ClientRectangle.Width > 0 && ClientRectangle.Height > 0)
            {
                Graphics g = e.Graphics;
                Brush b;
                if (Globals.skin.BGImage == null)
                {
                    b = new System.Drawing.Drawing2D.LinearGradientBrush(
                        ClientRectangle, Globals.skin.BGStartColor, Globals.skin.BGEndColor,
                        System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal
                        );
                }
                else
                {
                    b = new TextureBrush(Globals.skin.BGImage);
                }
                g.FillRectangle(b, ClientRectangle);
                // The per-paint brush is disposed here; Globals.whiteBrush is shared and left
                // alone.
                b.Dispose();
                g.FillRectangle(Globals.whiteBrush, ClientRectangle.Left, menuStrip1.Bottom, 2, ClientRectangle.Height);
                g.FillRectangle(Globals.whiteBrush, ClientRectangle.Left, menuStrip1.Bottom, ClientRectangle.Width, 2);
            }
        }

        


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion

        #region Designer Components
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mnGame;
        private System.Windows.Forms.ToolStripMenuItem miNew;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem miBeginner;
        private System.Windows.Forms.ToolStripMenuItem mnOptions;
        private System.Windows.Forms.ToolStripMenuItem mnHelp;
        private System.Windows.Forms.ToolStripMenuItem miIntermediate;
        private System.Windows.Forms.ToolStripMenuItem miExpert;
        private System.Windows.Forms.ToolStripMenuItem miGenius;
        private System.Windows.Forms.ToolStripMenuItem miCustom;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem miTournament;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem miBestTimes;
        private System.Windows.Forms.ToolStripMenuItem miGameStatistics;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem miExit;
        private System.Windows.Forms.ToolStripMenuItem miMarks;
        private System.Windows.Forms.ToolStripMenuItem miSwapButtons;
        private System.Windows.Forms.ToolStripMenuItem miThickGridlines;
        private System.Windows.Forms.ToolStripMenuItem miDisplayStatistics;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem miUpload;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem miEditUserDetails;
        private System.Windows.Forms.ToolStripMenuItem miHelp;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem miNonosweeperWebSite;
        private System.Windows.Forms.ToolStripMenuItem miBrameMexWebSite;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem miVersionInformation;

        private StatusPanel statusPanel;
        private GamePanel gamePanel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem miRecording;
        private System.Windows.Forms.ToolStripMenuItem miViewReplay;
        private System.Windows.Forms.Timer ReplayTimer;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripMenuItem miSaveReplay;
        private System.Windows.Forms.ToolStripMenuItem miLoadReplay;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripMenuItem miBlockSize;
        private System.Windows.Forms.ToolStripMenuItem miBlockSmall;
        private System.Windows.Forms.ToolStripMenuItem miBlockNormal;
        private System.Windows.Forms.ToolStripMenuItem miBlockLarge;
        private System.Windows.Forms.ToolStripMenuItem miBlockVeryLarge;
        private System.Windows.Forms.ToolStripMenuItem miBlockVerySmall;
        public System.Windows.Forms.ToolStripMenuItem miSkin;
        private System.Windows.Forms.ToolStripMenuItem miSkinClassic;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripMenuItem miSkinStandard;
        private System.Windows.Forms.ToolStripMenuItem miSkinBlanksWhite;
        private System.Windows.Forms.ToolStripMenuItem miSkinWood;
        private System.Windows.Forms.ToolStripMenuItem miSkinMarble;
        private System.Windows.Forms.ToolStripMenuItem miSkinGreen;
        private System.Windows.Forms.ToolStripMenuItem miSkinSilver;
        

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.mnGame = new System.Windows.Forms.ToolStripMenuItem();
            this.miNew = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.miBeginner = new System.Windows.Forms.ToolStripMenuItem();
            this.miIntermediate = new System.Windows.Forms.ToolStripMenuItem();
            this.miExpert = new System.Windows.Forms.ToolStripMenuItem();
            this.miGenius = new System.Windows.Forms.ToolStripMenuItem();
            this.miCustom = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.miTournament = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.miBestTimes = new System.Windows.Forms.ToolStripMenuItem();
            this.miGameStatistics = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.miExit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.miMarks = new System.Windows.Forms.ToolStripMenuItem();
            this.miSwapButtons = new System.Windows.Forms.ToolStripMenuItem();
            this.miThickGridlines = new System.Windows.Forms.ToolStripMenuItem();
            this.miDisplayStatistics = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.miUpload = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.miRecording = new System.Windows.Forms.ToolStripMenuItem();
            this.miViewReplay = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.miSaveReplay = new System.Windows.Forms.ToolStripMenuItem();
            this.miLoadReplay = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.miSkin = new System.Windows.Forms.ToolStripMenuItem();
            this.miSkinStandard = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.miSkinClassic = new System.Windows.Forms.ToolStripMenuItem();
            this.miSkinBlanksWhite = new System.Windows.Forms.ToolStripMenuItem();
            this.miSkinWood = new System.Windows.Forms.ToolStripMenuItem();
            this.miSkinMarble = new System.Windows.Forms.ToolStripMenuItem();
            this.miSkinGreen = new System.Windows.Forms.ToolStripMenuItem();
            this.miSkinSilver = new System.Windows.Forms.ToolStripMenuItem();
            this.miBlockSize = new System.Windows.Forms.ToolStripMenuItem();
            this.miBlockVerySmall = new System.Windows.Forms.ToolStripMenuItem();
            this.miBlockSmall = new System.Windows.Forms.ToolStripMenuItem();
            this.miBlockNormal = new System.Windows.Forms.ToolStripMenuItem();
            this.miBlockLarge = new System.Windows.Forms.ToolStripMenuItem();
            this.miBlockVeryLarge = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.miEditUserDetails = new System.Windows.Forms.ToolStripMenuItem();
            this.mnHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.miHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.miNonosweeperWebSite = new System.Windows.Forms.ToolStripMenuItem();
            this.miBrameMexWebSite = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.miVersionInformation = new System.Windows.Forms.ToolStripMenuItem();
            this.ReplayTimer = new System.Windows.Forms.Timer(this.components);
            this.gamePanel = new Nonosweeper2011.GamePanel();
            this.statusPanel = new Nonosweeper2011.StatusPanel();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.Color.Transparent;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnGame,
            this.mnOptions,
            this.mnHelp});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(2, 0, 0, 2);
            this.menuStrip1.Size = new System.Drawing.Size(585, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip";
            // 
            // mnGame
            // 
            this.mnGame.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.mnGame.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miNew,
            this.toolStripSeparator1,
            this.miBeginner,
            this.miIntermediate,
            this.miExpert,
            this.miGenius,
            this.miCustom,
            this.toolStripSeparator2,
            this.miTournament,
            this.toolStripSeparator3,
            this.miBestTimes,
            this.miGameStatistics,
            this.toolStripSeparator4,
            this.miExit});
            this.mnGame.Name = "mnGame";
            this.mnGame.Size = new System.Drawing.Size(46, 22);
            this.mnGame.Text = "Game";
            // 
            // miNew
            // 
            this.miNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.miNew.ForeColor = System.Drawing.SystemColors.ControlText;
            this.miNew.Name = "miNew";
            this.miNew.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.miNew.Size = new System.Drawing.Size(159, 22);
            this.miNew.Text = "New";
            this.miNew.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.miNew.Click += new System.EventHandler(this.miNew_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(156, 6);
            // 
            // miBeginner
            // 
            this.miBeginner.Checked = true;
            this.miBeginner.CheckState = System.Windows.Forms.CheckState.Checked;
            this.miBeginner.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.miBeginner.Name = "miBeginner";
            this.miBeginner.Size = new System.Drawing.Size(159, 22);
            this.miBeginner.Text = "Beginner";
            this.miBeginner.Click += new System.EventHandler(this.miBeginner_Click);
            // 
            // miIntermediate
            // 
            this.miIntermediate.Name = "miIntermediate";
            this.miIntermediate.Size = new System.Drawing.Size(159, 22);
            this.miIntermediate.Text = "Intermediate";
            this.miIntermediate.Click += new System.EventHandler(this.miIntermediate_Click);
            // 
            // miExpert
            // 
            this.miExpert.Name = "miExpert";
            this.miExpert.Size = new System.Drawing.Size(159, 22);
            this.miExpert.Text = "Expert";
            this.miExpert.Click += new System.EventHandler(this.miExpert_Click);
            // 
            // miGenius
            // 
            this.miGenius.Name = "miGenius";
            this.miGenius.Size = new System.Drawing.Size(159, 22);
            this.miGenius.Text = "Genius";
            this.miGenius.Click += new System.EventHandler(this.miGenius_Click);
            // 
            // miCustom
            // 
            this.miCustom.Name = "miCustom";
            this.miCustom.Size = new System.Drawing.Size(159, 22);
            this.miCustom.Text = "Custom...";
            this.miCustom.Click += new System.EventHandler(this.miCustom_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(156, 6);
            // 
            // miTournament
            // 
            this.miTournament.Name = "miTournament";
            this.miTournament.Size = new System.Drawing.Size(159, 22);
            this.miTournament.Text = "Tournament";
            this.miTournament.Click += new System.EventHandler(this.miTournament_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(156, 6);
            // 
            // miBestTimes
            // 
            this.miBestTimes.Name = "miBestTimes";
            this.miBestTimes.ShortcutKeys = System.Windows.Forms.Keys.F12;
            this.miBestTimes.Size = new System.Drawing.Size(159, 22);
            this.miBestTimes.Text = "Best Times...";
            this.miBestTimes.Click += new System.EventHandler(this.miBestTimes_Click);
            // 
            // miGameStatistics
            // 
            this.miGameStatistics.Name = "miGameStatistics";
            this.miGameStatistics.Size = new System.Drawing.Size(159, 22);
            this.miGameStatistics.Text = "Game Statistics...";
            this.miGameStatistics.Click += new System.EventHandler(this.miGameStatistics_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(156, 6);
            // 
            // miExit
            // 
            this.miExit.Name = "miExit";
            this.miExit.Size = new System.Drawing.Size(159, 22);
            this.miExit.Text = "Exit";
            this.miExit.Click += new System.EventHandler(this.miExit_Click);
            // 
            // mnOptions
            // 
            this.mnOptions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miMarks,
            this.miSwapButtons,
            this.miThickGridlines,
            this.miDisplayStatistics,
            this.toolStripSeparator5,
            this.miUpload,
            this.toolStripSeparator9,
            this.miRecording,
            this.toolStripSeparator11,
            this.miSkin,
            this.miBlockSize,
            this.toolStripSeparator6,
            this.miEditUserDetails});
            this.mnOptions.Name = "mnOptions";
            this.mnOptions.Size = new System.Drawing.Size(56, 22);
            this.mnOptions.Text = "Options";
            // 
            // miMarks
            // 
            this.miMarks.CheckOnClick = true;
            this.miMarks.Name = "miMarks";
            this.miMarks.ShortcutKeys = System.Windows.Forms.Keys.F9;
            this.miMarks.Size = new System.Drawing.Size(164, 22);
            this.miMarks.Text = "Marks (?)";
            this.miMarks.CheckedChanged += new System.EventHandler(this.miMarks_CheckedChanged);
            // 
            // miSwapButtons
            // 
            this.miSwapButtons.CheckOnClick = true;
            this.miSwapButtons.Name = "miSwapButtons";
            this.miSwapButtons.Size = new System.Drawing.Size(164, 22);
            this.miSwapButtons.Text = "Swap Buttons";
            this.miSwapButtons.CheckedChanged += new System.EventHandler(this.miSwapButtons_CheckedChanged);
            // 
            // miThickGridlines
            // 
            this.miThickGridlines.CheckOnClick = true;
            this.miThickGridlines.Name = "miThickGridlines";
            this.miThickGridlines.Size = new System.Drawing.Size(164, 22);
            this.miThickGridlines.Text = "Thick Gridlines";
            this.miThickGridlines.CheckedChanged += new System.EventHandler(this.miThickGridlines_CheckedChanged);
            // 
            // miDisplayStatistics
            // 
            this.miDisplayStatistics.CheckOnClick = true;
            this.miDisplayStatistics.Name = "miDisplayStatistics";
            this.miDisplayStatistics.Size = new System.Drawing.Size(164, 22);
            this.miDisplayStatistics.Text = "Display Statistics";
            this.miDisplayStatistics.CheckedChanged += new System.EventHandler(this.miDisplayStatistics_CheckedChanged);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(161, 6);
            // 
            // miUpload
            // 
            this.miUpload.CheckOnClick = true;
            this.miUpload.Name = "miUpload";
            this.miUpload.Size = new System.Drawing.Size(164, 22);
            this.miUpload.Text = "Upload";
            this.miUpload.CheckedChanged += new System.EventHandler(this.miUpload_CheckedChanged);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(161, 6);
            // 
            // miRecording
            // 
            this.miRecording.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miViewReplay,
            this.toolStripSeparator10,
            this.miSaveReplay,
            this.miLoadReplay});
            this.miRecording.Name = "miRecording";
            this.miRecording.Size = new System.Drawing.Size(164, 22);
            this.miRecording.Text = "Recording";
            // 
            // miViewReplay
            // 
            this.miViewReplay.Name = "miViewReplay";
            this.miViewReplay.Size = new System.Drawing.Size(134, 22);
            this.miViewReplay.Text = "View Replay";
            this.miViewReplay.Click += new System.EventHandler(this.miViewReplay_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(131, 6);
            // 
            // miSaveReplay
            // 
            this.miSaveReplay.Name = "miSaveReplay";
            this.miSaveReplay.Size = new System.Drawing.Size(134, 22);
            this.miSaveReplay.Text = "Save Replay";
            this.miSaveReplay.Click += new System.EventHandler(this.miSaveReplay_Click);
            // 
            // miLoadReplay
            // 
            this.miLoadReplay.Name = "miLoadReplay";
            this.miLoadReplay.Size = new System.Drawing.Size(134, 22);
            this.miLoadReplay.Text = "Load Replay";
            this.miLoadReplay.Click += new System.EventHandler(this.miLoadReplay_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(161, 6);
            // 
            // miSkin
            // 
            this.miSkin.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miSkinStandard,
            this.toolStripSeparator12,
            this.miSkinClassic,
            this.miSkinBlanksWhite,
            this.miSkinWood,
            this.miSkinMarble,
            this.miSkinGreen,
            this.miSkinSilver});
            this.miSkin.Name = "miSkin";
            this.miSkin.Size = new System.Drawing.Size(164, 22);
            this.miSkin.Text = "Skin";
            // 
            // miSkinStandard
            // 
            this.miSkinStandard.Checked = true;
            this.miSkinStandard.CheckState = System.Windows.Forms.CheckState.Checked;
            this.miSkinStandard.Name = "miSkinStandard";
            this.miSkinStandard.Size = new System.Drawing.Size(187, 22);
            this.miSkinStandard.Text = "Standard";
            this.miSkinStandard.Click += new System.EventHandler(this.miSkinStandard_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(184, 6);
            // 
            // miSkinClassic
            // 
            this.miSkinClassic.Name = "miSkinClassic";
            this.miSkinClassic.Size = new System.Drawing.Size(187, 22);
            this.miSkinClassic.Text = "Classic";
            this.miSkinClassic.Click += new System.EventHandler(this.miSkinClassic_Click);
            // 
            // miSkinBlanksWhite
            // 
            this.miSkinBlanksWhite.Name = "miSkinBlanksWhite";
            this.miSkinBlanksWhite.Size = new System.Drawing.Size(187, 22);
            this.miSkinBlanksWhite.Text = "Classic (Blanks White)";
            this.miSkinBlanksWhite.Click += new System.EventHandler(this.miSkinBlanksWhite_Click);
            // 
            // miSkinWood
            // 
            this.miSkinWood.Name = "miSkinWood";
            this.miSkinWood.Size = new System.Drawing.Size(187, 22);
            this.miSkinWood.Text = "Wood";
            this.miSkinWood.Click += new System.EventHandler(this.miSkinWood_Click);
            // 
            // miSkinMarble
            // 
            this.miSkinMarble.Name = "miSkinMarble";
            this.miSkinMarble.Size = new System.Drawing.Size(187, 22);
            this.miSkinMarble.Text = "Marble";
            this.miSkinMarble.Click += new System.EventHandler(this.miSkinMarble_Click);
            // 
            // miSkinGreen
            // 
            this.miSkinGreen.Name = "miSkinGreen";
            this.miSkinGreen.Size = new System.Drawing.Size(187, 22);
            this.miSkinGreen.Text = "Green";
            this.miSkinGreen.Click += new System.EventHandler(this.miSkinGreen_Click);
            // 
            // miSkinSilver
            // 
            this.miSkinSilver.Name = "miSkinSilver";
            this.miSkinSilver.Size = new System.Drawing.Size(187, 22);
            this.miSkinSilver.Text = "Silver";
            this.miSkinSilver.Click += new System.EventHandler(this.miSkinSilver_Click);
            // 
            // miBlockSize
            // 
            this.miBlockSize.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miBlockVerySmall,
            this.miBlockSmall,
            this.miBlockNormal,
            this.miBlockLarge,
            this.miBlockVeryLarge});
            this.miBlockSize.Name = "miBlockSize";
            this.miBlockSize.Size = new System.Drawing.Size(164, 22);
            this.miBlockSize.Text = "Display Size";
            // 
            // miBlockVerySmall
            // 
            this.miBlockVerySmall.Name = "miBlockVerySmall";
            this.miBlockVerySmall.Size = new System.Drawing.Size(152, 22);
            this.miBlockVerySmall.Text = "Very Small";
            this.miBlockVerySmall.Click += new System.EventHandler(this.miVerySmall_Click);
            // 
            // miBlockSmall
            // 
            this.miBlockSmall.CheckOnClick = true;
            this.miBlockSmall.Name = "miBlockSmall";
            this.miBlockSmall.Size = new System.Drawing.Size(152, 22);
            this.miBlockSmall.Text = "Small";
            this.miBlockSmall.Click += new System.EventHandler(this.miBlockSmall_Click);
            // 
            // miBlockNormal
            // 
            this.miBlockNormal.Checked = true;
            this.miBlockNormal.CheckOnClick = true;
            this.miBlockNormal.CheckState = System.Windows.Forms.CheckState.Checked;
            this.miBlockNormal.Name = "miBlockNormal";
            this.miBlockNormal.Size = new System.Drawing.Size(152, 22);
            this.miBlockNormal.Text = "Medium";
            this.miBlockNormal.Click += new System.EventHandler(this.miBlockNormal_Click);
            // 
            // miBlockLarge
            // 
            this.miBlockLarge.CheckOnClick = true;
            this.miBlockLarge.Name = "miBlockLarge";
            this.miBlockLarge.Size = new System.Drawing.Size(152, 22);
            this.miBlockLarge.Text = "Large";
            this.miBlockLarge.Click += new System.EventHandler(this.miBlockLarge_Click);
            // 
            // miBlockVeryLarge
            // 
            this.miBlockVeryLarge.CheckOnClick = true;
            this.miBlockVeryLarge.Name = "miBlockVeryLarge";
            this.miBlockVeryLarge.Size = new System.Drawing.Size(152, 22);
            this.miBlockVeryLarge.Text = "Very Large";
            this.miBlockVeryLarge.Click += new System.EventHandler(this.miBlockVeryLarge_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(161, 6);
            // 
            // miEditUserDetails
            // 
            this.miEditUserDetails.Name = "miEditUserDetails";
            this.miEditUserDetails.Size = new System.Drawing.Size(164, 22);
            this.miEditUserDetails.Text = "Edit User Details...";
            this.miEditUserDetails.Click += new System.EventHandler(this.miEditUserDetails_Click);
            // 
            // mnHelp
            // 
            this.mnHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miHelp,
            this.toolStripSeparator7,
            this.miNonosweeperWebSite,
            this.miBrameMexWebSite,
            this.toolStripSeparator8,
            this.miVersionInformation});
            this.mnHelp.Name = "mnHelp";
            this.mnHelp.Size = new System.Drawing.Size(40, 22);
            this.mnHelp.Text = "Help";
            // 
            // miHelp
            // 
            this.miHelp.Name = "miHelp";
            this.miHelp.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.miHelp.Size = new System.Drawing.Size(204, 22);
            this.miHelp.Text = "Help Contents";
            this.miHelp.Click += new System.EventHandler(this.miHelp_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(201, 6);
            // 
            // miNonosweeperWebSite
            // 
            this.miNonosweeperWebSite.Name = "miNonosweeperWebSite";
            this.miNonosweeperWebSite.Size = new System.Drawing.Size(204, 22);
            this.miNonosweeperWebSite.Text = "Nonosweeper Web Site";
            this.miNonosweeperWebSite.Click += new System.EventHandler(this.miNonosweeperWebSite_Click);
            // 
            // miBrameMexWebSite
            // 
            this.miBrameMexWebSite.Name = "miBrameMexWebSite";
            this.miBrameMexWebSite.Size = new System.Drawing.Size(204, 22);
            this.miBrameMexWebSite.Text = "BrameMex Web Site";
            this.miBrameMexWebSite.Click += new System.EventHandler(this.miBrameMexWebSite_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(201, 6);
            // 
            // miVersionInformation
            // 
            this.miVersionInformation.Name = "miVersionInformation";
            this.miVersionInformation.Size = new System.Drawing.Size(204, 22);
            this.miVersionInformation.Text = "Version Information";
            this.miVersionInformation.Click += new System.EventHandler(this.miVersionInformation_Click);
            // 
            // ReplayTimer
            // 
            this.ReplayTimer.Interval = 5;
            this.ReplayTimer.Tick += new System.EventHandler(this.ReplayTimer_Tick);
            // 
            // gamePanel
            // 
            this.gamePanel.BackColor = System.Drawing.Color.Transparent;
            this.gamePanel.BlockSize = 1;
            this.gamePanel.Location = new System.Drawing.Point(7, 81);
            this.gamePanel.Name = "gamePanel";
            this.gamePanel.Size = new System.Drawing.Size(300, 254);
            this.gamePanel.TabIndex = 3;
            this.gamePanel.GridUpdated += new System.EventHandler(this.gamePanel_GridUpdated);
            this.gamePanel.WinGame += new System.EventHandler(this.gamePanel_WinGame);
            this.gamePanel.LoseGame += new System.EventHandler(this.gamePanel_LoseGame);
            this.gamePanel.Resize += new System.EventHandler(this.gamePanel_Resize);
            // 
            // statusPanel
            // 
            this.statusPanel.BackColor = System.Drawing.SystemColors.Control;
            this.statusPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.statusPanel.clockRunning = false;
            this.statusPanel.Face = 1;
            this.statusPanel.Location = new System.Drawing.Point(0, 29);
            this.statusPanel.Margin = new System.Windows.Forms.Padding(5);
            this.statusPanel.Mines = 0;
            this.statusPanel.Name = "statusPanel";
            this.statusPanel.Padding = new System.Windows.Forms.Padding(5);
            this.statusPanel.Size = new System.Drawing.Size(585, 42);
            this.statusPanel.TabIndex = 0;
            this.statusPanel.FaceButtonClicked += new System.EventHandler(this.statusPanel1_FaceButtonClicked);
            // 
            // MainForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(585, 347);
            this.Controls.Add(this.gamePanel);
            this.Controls.Add(this.statusPanel);
            this.Controls.Add(this.menuStrip1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.Text = "Nonosweeper Pro";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Resize += new System.EventHandler(this.MainForm_Resize);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        
		/// <summary>
		/// Each dialog field holds the last instance opened, so the button handlers wired to it can
		/// read its controls.
		/// </summary>
		HiScoreDialog highScoreDialog;
        InputAcctCodeDialog inputAcctCodeDialog;
        CustomDialog customDialog;
        TournDialog tournDialog;
        StatisticsDialog statsDialog;
        OldEnterNameDialog oldEnterNameDialog;
        OldHiScoreDialog oldHighScoreDialog;
        EnterNameDialog enterNameDialog;

        /// <summary>
        /// Restricts replay deserialization to non-generic types from this assembly and to mscorlib
        /// List&lt;T&gt; whose T is such a type. Any other type throws SerializationException,
        /// which the load handler turns into an error message.
        /// </summary>
        private sealed class ReplayBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                Assembly own = typeof(MainForm).Assembly;
                string ownName = own.GetName().Name;
                string requestedName = new AssemblyName(assemblyName).Name;
                // A backtick marks a generic type name, which this branch does not resolve.
                if (requestedName == ownName && typeName.IndexOf('`') < 0)
                {
                    return own.GetType(typeName, true);
                }
                const string listPrefix = "System.Collections.Generic.List`1[[";
                if (requestedName == "mscorlib" && typeName.StartsWith(listPrefix, StringComparison.Ordinal) && typeName.EndsWith("]]", StringComparison.Ordinal))
                {
                    // Strips the list prefix and the closing brackets, leaving "TypeName,
                    // AssemblyName"; the first comma separates the two. Example: List`1[[Ns.Rec,
                    // App]] gives inner "Ns.Rec, App", so type Ns.Rec is looked up only if App is
                    // this assembly.
                    string inner = typeName.Substring(listPrefix.Length, typeName.Length - listPrefix.Length - 2);
                    int comma = inner.IndexOf(',');
                    // A '[' in the inner name means a nested generic argument, which is rejected.
                    if (comma > 0 && inner.IndexOf('[') < 0 && new AssemblyName(inner.Substring(comma + 1).Trim()).Name == ownName)
                    {
                        return typeof(List<>).MakeGenericType(own.GetType(inner.Substring(0, comma), true));
                    }
                }
                throw new SerializationException("Unexpected type in replay data: " + typeName);
            }
        }
    }
}
