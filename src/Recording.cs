/*
 * Records a game as its board size, mine count, random seed and a timed list of clicks, so the
 * game can be stored through serialization. Start must run before AddRecord, because Start creates
 * the list and sets the start time that AddRecord subtracts from the current clock.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Nonosweeper2011
{
	[Serializable()]
	public class Recording : ISerializable
	{		
		// Click codes stored in ClickRecord.clickType.
		public const int Released = 0;
		public const int Flagged = 1;
		public const int Clicked = 2;
		public const int Toggled = 5;
		public const int EndGame = 9;

		public System.Collections.Generic.List<ClickRecord> record;
		public int xSize;
		public int ySize;
		public int mines;
		public int rndSeed;
		public int finalTime;
		DateTime startTime;

		public Recording()
		{}

		public Recording(SerializationInfo info, StreamingContext ctxt)
		{
			record = (System.Collections.Generic.List<ClickRecord>)info.GetValue("record", typeof(System.Collections.Generic.List<ClickRecord>));
			xSize = (int)info.GetValue("xSize", typeof(int));
			ySize = (int)info.GetValue("ySize", typeof(int));
			mines = (int)info.GetValue("mines", typeof(int));
			rndSeed = (int)info.GetValue("rndSeed", typeof(int));
			finalTime = (int)info.GetValue("finalTime", typeof(int));			
			startTime = (DateTime)info.GetValue("startTime", typeof(DateTime));			
		}

		/// <summary>
		/// The key names here must match those read by the constructor above, or deserialization
		/// fails on a missing key.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			info.AddValue("record", record);
			info.AddValue("xSize", xSize);
			info.AddValue("ySize", ySize);
			info.AddValue("mines", mines);
			info.AddValue("rndSeed", rndSeed);
			info.AddValue("finalTime", finalTime);			
			info.AddValue("startTime", startTime);
		}

		public void Start(int x, int y, int numMines, int seed, DateTime time)
		{
			record = new System.Collections.Generic.List<ClickRecord>();
			xSize = x;
			ySize = y;
			mines = numMines;
			rndSeed = seed;
			startTime = time;
			// finalTime is reset to zero here, and this class never sets it anywhere else.
			finalTime = 0;
		}

		public void AddRecord(int clickX, int clickY, int clickType)
		{
			// Clicks whose type equals the controller's chord value are dropped and never reach
			// the list.
			if (clickType != (int) NonosquareController.clickType.chord)
			{
				ClickRecord clickRecord = new ClickRecord();
				clickRecord.blX = clickX;
				clickRecord.blY = clickY;
				clickRecord.clickType = clickType;
                // Stores the elapsed time since Start: a game started at 10:00:00 and clicked at
                // 10:00:03.5 gives 00:00:03.5.
                clickRecord.time = DateTime.Now - startTime;
			
				record.Add(clickRecord);
			}
		}
	}
}
