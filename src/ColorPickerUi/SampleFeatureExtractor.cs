/*
 * Runs a fixed pool of worker threads that take records from a shared queue, copy pipe-separated
 * parameter values from each record's settlement data into the studies in its order books, build
 * an IndicatorResult and pass it to a callback on the UI control's thread. Callers hand work in
 * through Enqueue, and Stop ends the pool by queueing one record per worker whose Trades is null.
 * queueLock guards the queue, and Enqueue pulses it to wake a waiting worker. State turns Off when
 * work is queued and back On when a worker finds the queue empty or a record fails.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using CalmeTra;

namespace ColorPickerUi
{
	internal partial class SampleFeatureExtractor
	{
		/// <summary>
		/// Each worker starts at once on ProcessQueue. New threads are foreground by default, so
		/// they keep running until Stop sends them their end record.
		/// </summary>
		public SampleFeatureExtractor(int workersCount, Control crossThreadControl, ReplyHandler callbackOnGetData, int retryLimit)
		{
			this.workers = new Thread[workersCount];
			this.retryLimit = retryLimit;
			this.state = SwitchState.On;
			this.targetControl = crossThreadControl;
			this.resultCallback = callbackOnGetData;
			for (int i = 0; i < workersCount; i++)
			{
				(this.workers[i] = new Thread(new ThreadStart(this.ProcessQueue))).Start();
			}
		}

		/// <summary>
		/// Number of records that are queued and not yet taken by any worker.
		/// </summary>
		public int PendingCount
		{
			get
			{
				return this.requestQueue.Count;
			}
		}

		/// <summary>
		/// Enqueue sets this Off, and a worker sets it On when it finds the queue empty or a record
		/// throws, so On roughly means idle.
		/// </summary>
		public SwitchState State
		{
			get
			{
				return this.state;
			}
			set
			{
				this.state = value;
			}
		}

		public int RetryLimit
		{
			get
			{
				return this.retryLimit;
			}
		}

		/// <summary>
		/// Queues one default record per worker, and each worker leaves its loop when it takes one
		/// such record. With withWait the caller blocks until every worker thread has ended.
		/// Records queued earlier are still processed first, because the queue is FIFO.
		/// </summary>
		public void Stop(bool withWait)
		{
			foreach (Thread thread in this.workers)
			{
				this.Enqueue(default(ScripDetailRecord));
			}
			if (withWait)
			{
				Thread[] array = this.workers;
				for (int i = 0; i < array.Length; i++)
				{
					array[i].Join();
				}
			}
		}

		public void Enqueue(ScripDetailRecord item)
		{
			bool flag = false;
			try
			{
				// The ref flag records whether the lock was really taken, so the finally block
				// releases it only in that case.
				Monitor.Enter(this.queueLock, ref flag);
				this.state = SwitchState.Off;
				this.requestQueue.Enqueue(item);
				// Pulse wakes at most one waiting worker, which matches the one record just added.
				Monitor.Pulse(this.queueLock);
			}
			finally
			{
				if (flag)
				{
					Monitor.Exit(this.queueLock);
				}
			}
		}

		private void ProcessQueue()
		{
			while (true)
			{
				ScripDetailRecord record;
				bool flag2;
				bool flag = false;
				try
				{
					Monitor.Enter(this.queueLock, ref flag);
					// The check is a loop because a worker woken by Pulse may find that another
					// worker already took the item, and then it must wait again.
					while (this.requestQueue.Count == 0)
					{
						this.state = SwitchState.On;
						Monitor.Wait(this.queueLock);
					}
					record = this.requestQueue.Dequeue();
				}
				finally
				{
					if (flag)
					{
						Monitor.Exit(this.queueLock);
					}
				}
				// This is the end marker from Stop. The check runs after the lock is released, so
				// the other workers are not blocked.
				if (record.Trades == null)
				{
					break;
				}
				try
				{
					IndicatorResult result = this.BuildStudies(record, out flag2);
					// Invoke runs the callback on the control's UI thread and blocks this worker
					// until the callback returns. The callback receives the result and this
					// extractor.
					this.targetControl.Invoke(this.resultCallback, new object[] { result, this });
				}
				catch (Exception ex)
				{
					this.state = SwitchState.On;
					ErrorLogger.LogError(ex);
				}
			}
		}

		/// <summary>
		/// Settlement.Status holds parameter values separated by '|', and they are used in order.
		/// Each Settlement.Files entry is split on '.'. Part 1 indexes OrderBooks and part 2 picks
		/// which parameter of that study to set. Example: Status "14|2.5" with Files "a.0.1" and
		/// "a.0.2", where OrderBooks[0] is Super_Trend, sets Minimum to 14 and then Ratio to 2.5.
		/// isCollapse is set true here, and nothing else changes it.
		/// </summary>
		private IndicatorResult BuildStudies(ScripDetailRecord workItem, out bool isCollapse)
		{
			isCollapse = true;
			int num = 0;
			string text = workItem.Settlement.Status;
			char[] separator = new char[] { '|' };
			string[] array = text.Split(separator);
			for (int i = 0; i < workItem.Settlement.Files.Length; i++)
			{
				string[] array2 = workItem.Settlement.Files[i].Split(new char[]
				{
					'.'
				});
				int index = Convert.ToInt32(array2[1]);
				TNewStudies studyType = (TNewStudies)workItem.OrderBooks[index].Info.StudyType;
				switch (studyType)
				{
				case TNewStudies.Binary_Operations:
					workItem.OrderBooks[index].Info.Variant243G.Level1 = Convert.ToSingle(array[num]);
					// num moves forward only when a value is used. A file entry that sets nothing,
					// such as a part 2 outside the handled range or an unlisted study type, does
					// not use up a value.
					num++;
					break;
				case TNewStudies.Above_Level:
					{
						int num2 = Convert.ToInt32(array2[2]);
						if (num2 == 1)
						{
							workItem.OrderBooks[index].Info.Variant243G.Level1 = Convert.ToSingle(array[num]);
							num++;
						}
						else if (num2 == 2)
						{
							workItem.OrderBooks[index].Info.Variant243G.Length = Convert.ToInt32(array[num]);
							num++;
						}
						break;
					}
				case TNewStudies.ATR_Band:
					{
						int num2 = Convert.ToInt32(array2[2]);
						if (num2 == 1)
						{
							workItem.OrderBooks[index].Info.Variant243A.FastPeriod = Convert.ToInt32(array[num]);
							num++;
						}
						else if (num2 == 2)
						{
							workItem.OrderBooks[index].Info.Variant243A.SlowPeriod = Convert.ToInt32(array[num]);
							num++;
						}
						else if (num2 == 3)
						{
							workItem.OrderBooks[index].Info.Variant243A.APerChange = Convert.ToSingle(array[num]);
							num++;
						}
						break;
					}
				case TNewStudies.Cut_Level_Up:
				case TNewStudies.Cut_Level_Down:
					workItem.OrderBooks[index].Info.Variant243F.Level = Convert.ToSingle(array[num]);
					num++;
					break;
				case TNewStudies.Range_Highest:
				case TNewStudies.Range_Lowest:
					workItem.OrderBooks[index].Info.Variant243C.Period = Convert.ToInt32(array[num]);
					num++;
					break;
				case TNewStudies.ATR_Percent:
					workItem.OrderBooks[index].Info.Variant243F.Param1 = Convert.ToInt32(array[num]);
					num++;
					break;
				case TNewStudies.Volatility_Trail_Stoploss_in_Pcnt:
					workItem.OrderBooks[index].Info.Variant243G.Multiplier = Convert.ToSingle(array[num]);
					num++;
					break;
				case TNewStudies.Super_Trend:
					{
						int num4 = Convert.ToInt32(array2[2]);
						if (num4 == 1)
						{
							workItem.OrderBooks[index].Info.Variant243D.Minimum = Convert.ToInt32(array[num]);
							num++;
						}
						else if (num4 == 2)
						{
							workItem.OrderBooks[index].Info.Variant243D.Ratio = Convert.ToSingle(array[num]);
							num++;
						}
						break;
					}
				case TNewStudies.Super_Trend_Buy_Sell_Lines:
					{
						int num3 = Convert.ToInt32(array2[2]);
						if (num3 == 1)
						{
							workItem.OrderBooks[index].Info.Variant243G.Period = Convert.ToInt32(array[num]);
							num++;
						}
						else if (num3 == 2)
						{
							workItem.OrderBooks[index].Info.Variant243G.Multiplier = Convert.ToSingle(array[num]);
							num++;
						}
						else if (num3 == 3)
						{
							workItem.OrderBooks[index].Info.Variant243G.Step = Convert.ToSingle(array[num]);
							num++;
						}
						break;
					}
				case TNewStudies.Strategy_Pro:
					// For Strategy_Pro, only entries whose first part trims to "#SLTP" use up a
					// value.
					if (array2[0].Trim() == "#SLTP")
					{
						workItem.OrderBooks[index].Info.Variant243H.High = Convert.ToSingle(array[num]);
						num++;
					}
					break;
				}
			}
			// The result is built from the updated work item, and the work item itself is attached
			// as the result's time data source.
			IndicatorResult result = this.BuildStudyResult(workItem, 0);
			result.TimeDataSource = workItem;
			return result;
		}

		private Thread[] workers;

		private int retryLimit;

		private SwitchState state;

		private Control targetControl;

		private ReplyHandler resultCallback;

		private float[][] segmentBuffers;

		private static Func<SensorSample, float> floatAccessor01;

		private static Func<SensorSample, float> floatAccessor02;

		private static Func<SensorSample, float> floatAccessor03;

		private static Func<SensorSample, int> intAccessor01;

		private static Func<SensorSample, float> floatAccessor04;

		private static Func<SensorSample, float> floatAccessor05;

		private static Func<SensorSample, float> floatAccessor06;

		private static Func<SensorSample, int> intAccessor02;

		private static Func<SensorSample, int> intAccessor03;

		private static Func<SensorSample, float> floatAccessor07;

		private static Func<SensorSample, float> floatAccessor08;

		private static Func<SensorSample, float> floatAccessor09;

		private static Func<SensorSample, int> intAccessor04;

		private static Func<SensorSample, long> longAccessor01;

		private static Func<SensorSample, float> floatAccessor10;

		private static Func<SensorSample, float> floatAccessor11;

		private static Func<SensorSample, float> floatAccessor12;

		private static Func<SensorSample, float> floatAccessor13;

		private static Func<SensorSample, float> floatAccessor14;

		private static Func<SensorSample, float> floatAccessor15;

		private static Func<SensorSample, long> longAccessor02;

		private static Func<SensorSample, int> intAccessor05;

		private static Func<SensorSample, float> floatAccessor16;

		private static Func<SensorSample, float> floatAccessor17;

		private static Func<SensorSample, float> floatAccessor18;

		private static Func<SensorSample, float> floatAccessor19;

		private static Func<SensorSample, float> floatAccessor20;

		private static Func<SensorSample, float> floatAccessor21;

		private static Func<SensorSample, float> floatAccessor22;

		private static Func<SensorSample, float> floatAccessor23;

		private static Func<SensorSample, float> floatAccessor24;

		private static Func<SensorSample, float> floatAccessor25;

		private static Func<SensorSample, float> floatAccessor26;

		/// <summary>
		/// Guards requestQueue, and its Wait and Pulse calls connect Enqueue to the waiting
		/// workers.
		/// </summary>
		private readonly object queueLock = new object();

		private Queue<ScripDetailRecord> requestQueue = new Queue<ScripDetailRecord>();

		private int defaultFastLength = 4;

		private int defaultSlowLength = 5;
	}
}
