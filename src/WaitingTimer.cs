using System;

/// <summary>
/// Class to handle waiting times.
/// e.g. for delivery time or cooldown
/// </summary>
public class WaitingTimer {

	/// <summary>
	/// End time of timer.
	/// </summary>
	private DateTime timerEnd;
	/// <summary>
	/// Start time of timer.
	/// </summary>
	private DateTime timerStart;
	/// <summary>
	/// Flag to check if timer is running.
	/// </summary>
	private bool isRunning;

	/// <summary>
	/// Constructor of the WaitingTimer class.
	/// Use this as replacement for <see cref="StartTimer"/> if you need an inactive timer.
	/// </summary>
	public WaitingTimer() {
		// A new timer is not running, so the first StartTimer call takes effect.
		CancelTimer();
	}

	/// <summary>
	/// Cancels the timer.
	/// Use this to completely abort timer. <see cref="HasTimerExpired"/>
	/// </summary>
	public void CancelTimer() {
		isRunning = false;
	}

	/// <summary>
	/// Starts the timer.
	/// </summary>
	/// <param name="waitingTime">Time in minutes to wait.</param>
	public void StartTimer(float waitingTime) {
		// Calls while running are ignored and do not move the end time; restarting needs
		// CancelTimer or a read of HasTimerExpired after expiry.
		if (!isRunning) {
			isRunning = true;
			timerStart = DateTime.Now;
			// waitingTime is in minutes, e.g. 1.5 puts the end 90 seconds after now.
			timerEnd = DateTime.Now.AddMinutes(waitingTime);
		}
	}

	/// <summary>
	/// Check if the timer has expired and cancel it if expired.
	/// </summary>
	public bool HasTimerExpired {
		get {
			if (isRunning && DateTime.Now >= timerEnd) {
				// Expiry is reported once: this read stops the timer, so the next read returns
				// false.
				CancelTimer();
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// Gets the remaining time.
	/// </summary>
	public TimeSpan RemainingTime {
		get {
			// Not tied to isRunning, and negative once the end time has passed.
			return timerEnd - DateTime.Now;
		}
	}

	/// <summary>
	/// Gets the remaining hours.
	/// </summary>
	public float RemainingHours {
		get {
			// Hours component only, not the total, e.g. 1 day 2 hours gives 2.
			return RemainingTime.Hours;
		}
	}

	/// <summary>
	/// Gets the remaining minutes.
	/// </summary>
	public float RemainingMinutes {
		get {
			return RemainingTime.Minutes;
		}
	}

	/// <summary>
	/// Gets the remaining seconds.
	/// </summary>
	public float RemainingSeconds {
		get {
			return RemainingTime.Seconds;
		}
	}

	/// <summary>
	/// Gets the timer end.
	/// </summary>
	public DateTime TimerEnd {
		get {
			return timerEnd;
		}
	}

	/// <summary>
	/// Gets the flag to check if timer is running.
	/// </summary>
	public bool IsRunnig {
		get {
			return isRunning;
		}
	}

	/// <summary>
	/// Gets the progress of the timer.
	/// Range from 0 to 1, 0 means not yet started, 1 means expired.
	/// </summary>
	public float Progress {
		get {
			// e.g. a 10 minute timer with 4 minutes left gives 1 - 240/600 = 0.6; the value grows
			// past 1 after the end.
			return 1f - (float)RemainingTime.TotalSeconds / (float)(timerEnd - timerStart).TotalSeconds;
		}
	}

	/// <summary>
	/// Gets the delivery time format.
	/// e.g. for delivery time in market
	/// </summary>
	/// <returns>Formatted delivery time string</returns>
	/// <param name="remainingTime">Remaining time for format.</param>
	public static string GetDeliveryTimeFormat(TimeSpan remainingTime) {
		// Under an hour shows mm:ss, otherwise hh:mm with seconds dropped; days are ignored, e.g.
		// 1 day 3 h 5 min shows 03:05.
		if (remainingTime.Hours == 0) {
			if (remainingTime.Minutes == 0) {
				string seconds = "00:" + remainingTime.Seconds;
				if (remainingTime.Seconds < 10) {
					seconds = "00:0" + remainingTime.Seconds;
				}
				return seconds;
			} else {
				string minutes = remainingTime.Minutes.ToString();
				string seconds = remainingTime.Seconds.ToString();

				if (remainingTime.Minutes < 10) {
					minutes = "0" + minutes;
				}
				if (remainingTime.Seconds < 10) {
					seconds = "0" + remainingTime.Seconds;
				}

				return minutes + ":" + seconds;
			}
		} else {
			string hours = remainingTime.Hours.ToString();
			string minutes = remainingTime.Minutes.ToString();

			if (remainingTime.Hours < 10) {
				hours = "0" + remainingTime.Hours;
			}
			if (remainingTime.Minutes < 10) {
				minutes = "0" + remainingTime.Minutes;
			}

			return hours + ":" + minutes;
		}
	}
}
