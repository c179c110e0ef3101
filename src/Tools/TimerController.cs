using System;
using System.Collections;

namespace IpptCtrl.Tools
{
	/// <summary>
	/// Summary description for TimerController.
	/// </summary>
	public class TimerController
	{
		/// <summary>
		/// Singleton Instance.
		/// </summary>
		private static TimerController mInstance = null;

		/// <summary>
		/// Max Steps (Defines Animation duration). e.g. 16 * 125 = 2000ms or 2secs.
		/// </summary>
		private const int MAX_STEPS = 16;
		/// <summary>
		/// Delta time-slice per step.
		/// </summary>
		private const int DELTA_PER_STEP = 125;

		/// <summary>
		/// Current Step Counter.
		/// </summary>
		private int mCounter = -1;

		/// <summary>
		/// Hashtable of Pulsable Targets hooked on to this controller.
		/// </summary>
		private System.Collections.Hashtable mListeners = null;

		/// <summary>
		/// Control timer.
		/// </summary>
		private System.Windows.Forms.Timer mTimer = null;

		/// <summary>
		/// Constructor - Prevent direct access.
		/// </summary>
		protected TimerController()
		{
			// Create table of listeners.
			mListeners = new System.Collections.Hashtable(32);

			// Build Timer.
			mTimer = new System.Windows.Forms.Timer();
			mTimer.Interval = DELTA_PER_STEP;
			mTimer.Tick += new System.EventHandler(this.OnTimerTick);
		}

		#region Properties

		/// <summary>
		/// Instance.
		/// </summary>
		protected static TimerController Instance
		{
			get
			{
				if (mInstance == null)
				{
					// A Windows Forms timer raises Tick through the message loop of the thread
					// that created it, which is the thread that first reads Instance.
					mInstance = new TimerController();
				}
				return mInstance;
			}
		}

		/// <summary>
		/// Enabled.
		/// </summary>
		protected bool Enabled
		{
			get { return mTimer.Enabled; }
			set
			{
				if (value != mTimer.Enabled)
				{
					// The counter is reset to -1 so the first tick after enabling delivers step 0.
					// The modulo wraps 15 back to 0.
					mCounter = -1;
					mTimer.Enabled = value;
				}
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Add pulsable target.
		/// </summary>
		/// <param name="inListener">New Listener.</param>
		protected void Add(IPulsable inListener)
		{
			lock(mListeners.SyncRoot)
			{
				// Entries are keyed by the listener itself, so adding the same one twice is
				// ignored. A null listener makes Contains throw ArgumentNullException.
				if (!mListeners.Contains(inListener))
				{
					// Enabled only resets the step when the timer was off, so adding a listener
					// while the timer runs keeps the current cycle.
					mListeners.Add(inListener, inListener);

					// Enable timer responses.
					Enabled = true;
				}
			}
		}

		/// <summary>
		/// Remove pulsable target.
		/// </summary>
		/// <param name="inListener">Listener to remove.</param>
		protected void Remove(IPulsable inListener)
		{
			lock(mListeners.SyncRoot)
			{
				if (mListeners.Contains(inListener))
				{
					mListeners.Remove(inListener);
					// No listeners left ?, turn off.
					if (mListeners.Count == 0)
					{
						// A later Add restarts the timer from step 0.
						Enabled = false;
					}
				}
			}
		}

		/// <summary>
		/// Remove all pulsable targets.
		/// </summary>
		protected void RemoveAll()
		{
			lock(mListeners.SyncRoot)
			{
				// Any already hooked listeners ?
				if (mListeners.Count > 0)
				{
					// Prune.
					mListeners.Clear();

					// Disable timer.
					Enabled = false;
				}
			}
		}
		#endregion

		#region Event Handling Methods

		/// <summary>
		/// OnTimerTick.
		/// </summary>
		/// <param name="sender">Event Originator.</param>
		/// <param name="e">Event Arguments.</param>
		private void OnTimerTick(object sender, EventArgs e)
		{
			// Sync Step Count.
			mCounter = (mCounter+1) % MAX_STEPS;

			// Multicast.
			lock(mListeners.SyncRoot)
			{
				// On each tick every listener gets the same step, in no fixed order.
				IPulsable listener = null;
				IDictionaryEnumerator enumerator = mListeners.GetEnumerator();
				// A listener must not add or remove listeners from OnTimerPulsed. The lock is
				// re-entrant on the same thread, and changing the Hashtable during this
				// enumeration throws InvalidOperationException.
				while (enumerator.MoveNext())
				{
					listener = enumerator.Value as IPulsable;
					if (listener != null)
					{
						listener.OnTimerPulsed(mCounter);
					}
				}
			}
		}

		#endregion
	
		#region Public Methods

		/// <summary>
		/// Add pulsable target.
		/// </summary>
		/// <param name="inListener">New Listener.</param>
		public static void AddListener(IPulsable inListener)
		{
			TimerController.Instance.Add(inListener);
		}

		/// <summary>
		/// Remove pulsable target.
		/// </summary>
		/// <param name="inListener">Listener to remove.</param>
		public static void RemoveListener(IPulsable inListener)
		{
			TimerController.Instance.Remove(inListener);
		}

		/// <summary>
		/// Remove all pulsable targets.
		/// </summary>
		public static void RemoveAllListeners()
		{
			TimerController.Instance.RemoveAll();
		}

		#endregion
	}
}
