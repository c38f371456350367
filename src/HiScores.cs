/*
 * Keeps the game's best-time tables and stores them in a text file of alternating name and time
 * lines. HiScores owns an array of HiScoreTable, and each table holds ScoreRecord entries that
 * start out as placeholders. LoadHiScores looks for the file in the application data folder first,
 * then in the current directory, and tells three layouts apart by an optional header line.
 * SaveHiScores always writes the newest layout. InsertHiScore puts a time into its sorted position
 * and saves at once. Load and save always loop over 4 tables of 10 records, so the constructor
 * needs at least those counts.
 */
using System;
using System.Windows.Forms;

namespace Nonosweeper2011
{
	public class HiScores{

        public HiScoreTable[] table; // special Hi-score table

        public HiScores(int tables, int records)
		{
            table = new HiScoreTable[tables];
            for (int i = 0; i < tables; i++)
            {
                table[i] = new HiScoreTable(records);
            }
		}
        public bool LoadHiScores()
        {
            System.IO.StreamReader sr = null;
            double version = 0;
            string line;
            string[] lineParts;
            string appFileName = "hiscores.dat";
            string appFolder = "Nonosweeper"; // folder in the app data folder where these settings go 
            string hiScoreFileName;
            string runningDir = Environment.CurrentDirectory;
            string appDataDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // Same path that SaveHiScores writes to.
            hiScoreFileName = appDataDir + @"\" + appFolder + @"\" + appFileName; // the filename in the app data dir
            if (!System.IO.File.Exists(hiScoreFileName))
            {// try current directory if app data dir file not found
                // Fallback location, read only; saves never go here.
                hiScoreFileName = runningDir + "\\" + appFileName;
                if (!System.IO.File.Exists(hiScoreFileName))
                    return false;
            }

            try
            {
                sr = new System.IO.StreamReader(hiScoreFileName);
                line = sr.ReadLine();
                // first values might be version info
                lineParts = line.Split();
                // A header has the form "NonosweeperTimes <version>". Without one, version stays 0
                // and the first line already read is treated as a name.
                if (lineParts.Length == 2)
                {
                    if (lineParts[0] == "NonosweeperTimes")
                    {
                        version = Convert.ToDouble(lineParts[1]);
                        line = sr.ReadLine();
                    }
                }
                if (version == 0) // ver 1 files
                {
                    // Version 1 files hold only the top record of each table. Reading stops at end
                    // of file, and the tables not reached keep their defaults.
                    for (int tables = 0; tables < 4; tables++)
                    {
                        if (line == null)
                            break;
                        table[tables].record[0].name = line;
                        line = sr.ReadLine();
                        if (line == null)
                            break;
                        // Whole seconds become milliseconds at the end of that second, so 42
                        // becomes 42999.
                        table[tables].record[0].time = Convert.ToInt32(line) * 1000 + 999;
                        line = sr.ReadLine();
                    }
                }
                else if ((int)(version * 10) == 11) // ver 1.1 files, times in seconds
                {
                    for (int tables = 0; tables < 4; tables++)
                        for (int records = 0; records < 10; records++)
                        {
                            table[tables].record[records].name = line;
                            line = sr.ReadLine();
                            table[tables].record[records].time = Convert.ToInt32(line) * 1000 + 999;
                            line = sr.ReadLine();
                        }
                }
                else if ((int)(version * 10) == 20) // ver 2.0 files, times in milliseconds
                {
                    for (int tables = 0; tables < 4; tables++)
                        for (int records = 0; records < 10; records++)
                        {
                            table[tables].record[records].name = line;
                            line = sr.ReadLine();
                            table[tables].record[records].time = Convert.ToInt32(line);
                            line = sr.ReadLine();
                        }
                }
                sr.Close();
            }
            catch (Exception)
            {
                if (sr != null)
                    sr.Close();
                // Any read or parse error returns false. Records filled before the error keep
                // their new values.
                return false;
            }
            return true;
        }
        public bool SaveHiScores()
        {

            string appFileName = "hiscores.dat";
            string appFolder = "Nonosweeper"; // folder in the app data folder where these settings go
            string appDataDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            string fileName = appDataDir + @"\" + appFolder + @"\" + appFileName;
            System.IO.StreamWriter sw = null;
            try
            {
                if (!System.IO.Directory.Exists(appDataDir + @"\" + appFolder))
                    System.IO.Directory.CreateDirectory(appDataDir + @"\" + appFolder);
                sw = new System.IO.StreamWriter(fileName);
                // Version 2 makes LoadHiScores take the millisecond branch when it reads this file
                // back.
                sw.WriteLine("NonosweeperTimes 2");
                for (int tables = 0; tables < 4; tables++)
                    for (int records = 0; records < 10; records++)
                    {
                        sw.WriteLine(table[tables].record[records].name);
                        sw.WriteLine(table[tables].record[records].time.ToString());
                    }
                sw.Close();
            }
            catch (Exception)
            {
                try
                {
                    // Closing flushes again, which throws again after a write error; the file is closed either way.
                    if (sw != null)
                        sw.Close();
                }
                catch (Exception)
                {
                }
                // The user is told about the failure and the caller gets false. The in-memory
                // tables are left as they were.
                MessageBox.Show("Error updating best times file");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Records are kept fastest first. The new entry goes at the first slot whose time is equal
        /// or slower, so a tie ranks ahead of the older entry. Later records shift down one place
        /// and the last one is dropped. For example, with times 5000, 8000, 1000000…, inserting
        /// 6000 takes slot 1 and 8000 moves to slot 2. A time slower than every record inserts
        /// nothing but is still saved.
        /// </summary>
        public void InsertHiScore(string name, int time, int level)
        {
            for (int rec = 0; rec < table[level].record.Length; rec++)
            {
                if (time <= table[level].record[rec].time)
                {
                    for (int i = table[level].record.Length - 1; i > rec; i--)
                    {
                        table[level].record[i].name = table[level].record[i - 1].name;
                        table[level].record[i].time = table[level].record[i - 1].time;
                    }
                    table[level].record[rec].name = name;
                    table[level].record[rec].time = time;
                    break;
                }
            }
            SaveHiScores();
        }
	}
	public class HiScoreTable
	{
		public string name;
        public ScoreRecord[] record; // records for different level
        public HiScoreTable(int records)
		{
            record = new ScoreRecord[records];
            for (int i=0;i<records;i++)
            {
                record[i] = new ScoreRecord();
            }
		}
	}
	public class ScoreRecord
	{
        /// <summary>
        /// The default acts as an empty slot, so any faster finishing time replaces it.
        /// </summary>
        public int time = 1000000; // milliseconds
		public string name = "Anonymous";
		public ScoreRecord()
		{
		}
	}
}
