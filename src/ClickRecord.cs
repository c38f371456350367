/*
 * Holds one recorded click (its time offset, block coordinates and type code) and serializes it by
 * hand through ISerializable, so the key names written in GetObjectData must match those read in
 * the deserializing constructor.
 */
using System;
using System.Runtime.Serialization;

namespace Nonosweeper2011
{
	[Serializable()]
	public class ClickRecord : ISerializable
	{		
		public TimeSpan time;
		public int blX;
		public int blY;
		/// <summary>
		/// Holds one of the click code constants defined on Recording.
		/// </summary>
		public int clickType;

		public ClickRecord()
		{}

		public ClickRecord(SerializationInfo info, StreamingContext ctxt)
		{
			time = (TimeSpan)info.GetValue("time", typeof(TimeSpan));
			blX = (int)info.GetValue("blX", typeof(int));
			blY = (int)info.GetValue("blY", typeof(int));
			clickType = (int)info.GetValue("clickType", typeof(int));
		}

		public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			info.AddValue("time", time);
			info.AddValue("blX", blX);
			info.AddValue("blY", blY);
			info.AddValue("clickType", clickType);
		}
	}
}
