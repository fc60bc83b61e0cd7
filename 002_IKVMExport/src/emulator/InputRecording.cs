/*
 * Records timed input lines to a file or replays them, choosing the mode once in the constructor
 * from EmulatorState. Both modes share one file layout: a first line written from
 * Emulator.midletJar, a second line holding EmulatorState.startTime, then lines of the form
 * time:value written through WriteRecord. In playback the constructor restores startTime.
 * GetRecordedValue hands out a line's value only when asked for its exact time, keeping one parsed
 * line buffered in recordTime and record. Reaching end of file switches playback off.
 */
using System;
using System.IO;
using java.io;
using java.lang;
using java.text;
using java.util;
using emulator;

namespace emulator
{
	
	public sealed class InputRecording : java.lang.Object
	{
		
		private string fileName;
		
		private java.io.PrintStream writer;
		
		private java.io.BufferedReader reader;
		
		/// <summary>
		/// Time of the buffered line; it starts at -1, so the first query at time 0 or later reads
		/// a line.
		/// </summary>
		private long recordTime;
		
		private string record;

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public InputRecording()
			: base()
		{
			if (EmulatorState.isPlayBack)
			{
				this.fileName = EmulatorState.recordFile;
				try
				{
                    this.reader = new java.io.BufferedReader((java.io.Reader)new java.io.FileReader(this.fileName));
					// Skips the first header line.
					this.reader.readLine();
					EmulatorState.startTime = java.lang.Long.parseLong(this.reader.readLine());
					this.recordTime = -1L;
				}
				catch (java.lang.Exception e)
				{
					Emulator.getEmulator().getLogStream().println(java.lang.Throwable.instancehelper_toString(e));
					// A missing or unreadable file turns playback off, so GetRecordedValue returns
					// null from then on.
					EmulatorState.isPlayBack = false;
				}
			}
			else if (EmulatorState.isRecording)
			{
				this.fileName = getRecordDir();
				java.lang.StringBuffer sB = new java.lang.StringBuffer().append(this.fileName);
				this.fileName = sB.append(new java.text.SimpleDateFormat("yyyy.MM.dd_HH.mm.ss", java.util.Locale.ENGLISH).format(java.util.Calendar.getInstance().getTime())).append(".rec").toString();
				try
				{
					java.io.File f = new java.io.File(this.fileName);
					if (!f.exists())
					{
						f.createNewFile();
					}
					this.writer = new java.io.PrintStream(new java.io.FileOutputStream(f));
					this.writer.println(Emulator.midletJar);
					this.writer.println(EmulatorState.startTime);
				}
				catch (java.lang.Exception e2)
				{
					Emulator.getEmulator().getLogStream().println(java.lang.Throwable.instancehelper_toString(e2));
				}
			}
		}

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static string getRecordDir()
		{
			string o = new java.lang.StringBuffer().append(Emulator.getAbsolutePath()).append("/records/").toString();
			java.io.File file = new java.io.File(o);
			if (!file.exists() || !file.isDirectory())
			{
				// mkdir creates only the last directory level, so the application path itself must
				// already exist.
				file.mkdir();
			}
			return o;
		}

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void getNextString()
		{
			try
			{
                string text;
				if ((text = this.reader.readLine()) == null)
				{
					EmulatorState.isPlayBack = false;
				}
				else
				{
					// Only the text before the first colon and between it and the second is kept;
					// "1500:A" sets recordTime 1500 and record "A". A line without a colon leaves
					// the buffered line unchanged.
					string[] array = java.lang.String.instancehelper_split(text, ":");
					if (array != null && array.Length > 1)
					{
						this.recordTime = java.lang.Long.parseLong(array[0]);
						this.record = array[1];
					}
				}
			}
			catch (java.io.IOException)
			{
			}
		}

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void WriteRecord(string str)
		{
			if (this.writer != null)
			{
				this.writer.println(str);
			}
		}

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public string GetRecordedValue(long time)
		{
			if (this.reader == null || !EmulatorState.isPlayBack)
			{
				return null;
			}
			string text = null;
			// A later query time reads one more line and returns it only if its time equals the
			// query. The buffered time returns the buffered value and reads ahead, and an earlier
			// time returns null. Trace: buffer -1, query 0 reads "0:A" and returns "A" with "5:B"
			// read ahead; queries 1 to 4 return null; query 5 returns "B".
			if (time > this.recordTime)
			{
				try
				{
                    string text2;
					if ((text2 = this.reader.readLine()) == null)
					{
						EmulatorState.isPlayBack = false;
					}
					else
					{
						string[] array = java.lang.String.instancehelper_split(text2, ":");
						if (array != null && array.Length > 1)
						{
							this.recordTime = java.lang.Long.parseLong(array[0]);
							this.record = array[1];
							if (time == this.recordTime)
							{
								text = this.record;
								this.getNextString();
							}
						}
					}
				}
				catch (java.io.IOException)
				{
				}
			}
			else if (time == this.recordTime)
			{
				text = this.record;
				this.getNextString();
			}
			return text;
		}

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static string ReadFirstLine(string str)
		{
			if (str == null)
			{
				return null;
			}
			try
			{
				// Any failure, such as a missing file, yields null just like a null path.
				return new java.io.BufferedReader((java.io.Reader)new java.io.FileReader(str)).readLine();
			}
			catch (java.lang.Exception)
			{
				return null;
			}
		}
	}
}
