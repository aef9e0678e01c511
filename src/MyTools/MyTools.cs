using System;


namespace MyTools
{
	/// <summary>
	/// Zufallsgenerator
	/// </summary>
	public class MyRandom
	{
		System.Random rnd;

		public MyRandom()
		{
			rnd = new System.Random((int)DateTime.Now.Ticks);
		}

		// wwerte inklusive grenzen zurückgeben
		// von=1, bis=6 ergibt 1-6, wie beim würfel
		public long iRandom(long von,long bis)
		{
			double d;
			d = rnd.NextDouble();
			double max = bis-von+1;
			d *= max;
			return (von+(long)d);
		}

		public float fRandom(float von,float bis)
		{
			double d;
			d = rnd.NextDouble();
			float max = bis-von;
			d *= max;
			return (float)(von+d);
		}
	} // class




	public class TTimeSpan
	{
		/// <summary>
		/// timespan, ohne sekunden
		/// </summary>
		public static TimeSpan NowOhneDay ()
		{
			// jetzt
			TimeSpan now = TimeSpan.FromTicks(DateTime.Now.Ticks);  
			// ohne Sekunden
			return new TimeSpan (now.Hours,now.Minutes,0);
		}


		/// <summary>
		/// zeit differenz zwischen 2 timespan variablen
		/// </summary>
		public static long SecDiff (TimeSpan t1,TimeSpan t2) 
		{	// Differenz in gesamt sec
			return (t2.Ticks-t1.Ticks)/TimeSpan.TicksPerSecond;
		}

		/// <summary>
		/// zeit differenz zwischen 2 timespan variablen
		/// </summary>
		public static long MinDiff (TimeSpan t1,TimeSpan t2) 
		{	// Differenz in gesamt min
			return (t2.Ticks-t1.Ticks)/TimeSpan.TicksPerMinute;
		}

		/// <summary>
		/// zeit differenz zwischen 2 timespan variablen
		/// </summary>
		public static long HourDiff (TimeSpan t1,TimeSpan t2) 
		{	// Differenz in gesamt hour
			return (t2.Ticks-t1.Ticks)/TimeSpan.TicksPerHour;
		}



		/// <summary>
		/// timespan und date zu einem 
		/// datetime string
		/// </summary>
		public static DateTime CombineDateAndTime (TimeSpan zeit, DateTime date)
		{
			DateTime d = new DateTime(date.Year,date.Month,date.Day);
			return d.AddTicks(zeit.Ticks);
		}

		/// <summary>
		/// zeitdifferenzen mit 
		/// datum und zeit berechnen
		/// </summary>
		public static long SecDiff ( 
			TimeSpan startzeit, TimeSpan stopzeit,
			DateTime startdate, DateTime stopdate) 
		{
			DateTime start;
			DateTime stop;	
			start = CombineDateAndTime (startzeit,startdate);
			stop =  CombineDateAndTime (stopzeit,stopdate);
			return SecDiff(start,stop);
		}

		/// <summary>
		/// nur ticks = time differenz berechnen
		/// </summary>
		public static long SecDiff (DateTime start, DateTime stop)
		{
			TimeSpan t1 = new TimeSpan(start.Ticks);
			TimeSpan t2 = new TimeSpan(stop.Ticks);
			return SecDiff (t1,t2);
		}


		/// <summary>
		/// datetime + x sekunden
		/// </summary>
		public static DateTime DateTimeAddSEC(  DateTime source, long sec)
		{
			return source.AddTicks(TimeSpan.TicksPerSecond * sec);
		}



		/// <summary>
		/// timespan ohne datum sondern nur zeit
		/// und den datums anteil getrennt
		/// </summary>
		public static void GetSpanAndTime(DateTime source,out TimeSpan zeit, out DateTime date)
		{
			date = new DateTime (source.Year,source.Month,source.Day,0,0,0);
			zeit = new TimeSpan( source.Ticks-date.Ticks );
		}


		public static string HMS_ToString (TimeSpan t1,TimeSpan t2) 
		{	// ermittelt die differenz und wandelt es in einen string
			// hh::mm::ss aber richtig formatiert
			long zeit;
			long h,m,s;
			// Differenz in gesamt sec
			zeit = SecDiff (t1,t2);
			// in h, m, s
			s = zeit % 60;   //sec
			m = (MinDiff (t1,t2)) % 60;
			h = HourDiff (t1,t2);
			return (h.ToString("D2")+":"+m.ToString("D2")+":"+s.ToString("D2"));
		} // f-end 

		public static string HM_ToString (TimeSpan t1,TimeSpan t2) 
		{	// wie oben nur ohne s
			long h,m;
			// in h, m
			m = (MinDiff (t1,t2)) % 60;
			h = HourDiff (t1,t2);
			return (h.ToString("D2")+":"+m.ToString("D2"));
		} // f-end 

		public static string HM_ToString (long sec) 
		{	// wie oben nur ohne s
			long m,h;
			m = (sec/60) % 60;
			h = sec / 60 / 60;
			return (h.ToString("D2")+":"+m.ToString("D2"));
		} // f-end 

		public static string HMS_ToString (long sec) 
		{	// ermittelt die differenz und wandelt es in einen string
			// hh::mm::ss aber richtig formatiert
			long s,m,h;
			// in h, m, s
			s = sec % 60;   //sec
			m = (sec/60) % 60;
			h = sec / 60 / 60;
			return (h.ToString("D2")+":"+m.ToString("D2")+":"+s.ToString("D2"));
		} // f-end 

	} // cl-end


	public class TTime
	{
		private ulong time;
		private bool pause;

		public TTime()
		{
			time = 0;
		}

		public void Never ()
		{
			pause = true;
		}

		public void Reset ()
		{
			time = 0;
		}

		ulong MS()
		{	// returns the number of milliseconds since the system started. 
			return (ulong)(System.Diagnostics.Stopwatch.GetTimestamp() / (System.Diagnostics.Stopwatch.Frequency / 1000.0));
		}

		public void Start ()
		{
			pause = false;   // den timer starten
			time = MS();     // und defteinieren den start zeitpunkt
		}

		public bool TimeOutMSEC(ulong t)	// timeout als methode 
		{
			if (pause) return false;    // timer ist still gelegt
			if((MS() - time) >= t) 
			{
				return true;			// time überschritten          
			}
			else {
				return false;
			}
		}

		public bool TimeOutSEC(ulong t)	// timeout als methode 
		{
			return ( TimeOutMSEC(t*1000) );
		}


		public float GetSEC()
		{
			return this.GetMSEC() /1000.0f;
		}

		public ulong GetMSEC()
		{
			return (MS()-time);
		}


		public void AddMSEC(ulong msec)
		{
			time = time + msec;
		}

		public void AddSEC(ulong sec)
		{
			time = time + sec*1000;
		}

		public void SubSEC(ulong sec)
		{
			time = time - sec*1000;
		}

		public string Duration() // durationsanzeige
		{
			string result;
			short d,h,m,s;
			long sec;
			sec = (long)this.GetSEC();
			s = (short)(sec % 60);
			m = (short)( (sec/60) % 60);
			h = (short)((sec/3600) % 24);
			d = (short)(sec / 3600 / 24);
			if(d>0)
			{
				result = d +" "+
					h.ToString("D2")+":"+
					m.ToString("D2")+":"+
					s.ToString("D2");
			}
			else
			{
				result = 
					h.ToString("D2")+":"+
					m.ToString("D2")+":"+
					s.ToString("D2");
			}

			return result;
		} // func
	}
}
