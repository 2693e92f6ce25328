using UnityEngine;

public class Timer : MonoBehaviour
{
	public bool countdown = false; //if true, counts donw instaed of up
	public bool timeLimit = false; //if a time limit is needed to be reached
	public float maxTime; //maximum time known as a time limit
	public float timer; //keeps track of time
	protected bool running; //is the timer currently running
	protected GUIText label; //shows the timer on a label
	protected string textPrefix; //text shown before the time on the label


	void Awake()
	{
		label = GetComponent<GUIText> ();
	}

	
	// Use this for initialization
	void Start ()
	{
		// Runs from Start, so it counts before any startTimer call.
		running = true;
		if(label != null)
		{
			// The label's starting text becomes a fixed prefix for the time.
			textPrefix = label.text;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (running)
		{
			if (!countdown)
			{
				timer+= Time.deltaTime;
				// Counting up stops at maxTime only when timeLimit is set. Otherwise maxTime
				// matters only to hasReachedMaxTime.
				if(timeLimit && timer > maxTime)
				{
					timer = maxTime;
					stopTimer ();
				}
			}
			else
			{
				timer-= Time.deltaTime;
				// Counting down clamps at zero and stops.
				if (timer < 0)
				{
					timer = 0;
					stopTimer ();
				}
			}
		}
		// The label is refreshed every frame, even while stopped.
		if(label != null)
		{
			label.text = textPrefix + formatTimer (getTime ());
		}
	}
	
	/// <summary>
	/// Determines if the timer is still running.
	/// </summary>
	/// <returns><c>true</c> if this instance is running; otherwise, <c>false</c>.</returns>
	public bool isRunning ()
	{
		return running;
	}
	
	/// <summary>
	/// Determines if the timer has reached its maximum time.
	/// </summary>
	/// <returns><c>true</c> if this instance has reached max time; otherwise, <c>false</c>.</returns>
	public bool hasReachedMaxTime ()
	{
		// Compares against maxTime whatever timeLimit or the count direction is.
		if (timer >= maxTime)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Gets the current time.
	/// </summary>
	/// <returns>The time.</returns>
	public float getTime ()
	{
		return timer;
	}
	
	/// <summary>
	/// Gets the formatted time.
	/// </summary>
	/// <returns>The time string.</returns>
	public string getTimeStr ()
	{
		return formatTimer (timer);
	}
	
	/// <summary> 
	/// Starts the timer.
	/// </summary>
	public void startTimer ()
	{
		running = true;
	}
	
	/// <summary>
	/// Stops the timer.
	/// </summary>
	public void stopTimer ()
	{
		running = false;
	}
	
	/// <summary>
	/// Restarts the timer.
	/// </summary>
	public void restartTimer ()
	{
		// Resumes without clearing the time. Call resetTimer first to start from zero.
		running = true;
	}
	
	/// <summary>
	/// Resets the timer.
	/// </summary>
	public void resetTimer ()
	{
		timer = 0.0f;
	}
	
	///////////////////////////////////////////////////////////
	// Timer formatter:
	public string formatTimer (float time)
	{
		int ms, s, m;
		// Truncates to whole seconds, for example 125.678 gives 02:05:678.
		int intTime = ((int)time);
		m = intTime / 60;
		s = intTime % 60;
		// Takes only the fractional part as milliseconds, via total milliseconds mod 1000.
		ms = ((int)(time * 1000));
		ms %= 1000;
		
		return string.Format ("{0:00}:{1:00}:{2:000}", m, s, ms);
	}
}
