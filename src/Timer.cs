/*
 * Counts a duration down in seconds, ticked each frame by TimerManager; when last reaches zero it
 * is clamped to 0 and isExpired stays set.
 */
using UnityEngine;

public class Timer {
  public string id;
  public bool isActive;
  public bool isExpired;
  public float duration;
  public float last;
  
  public Timer(string id_, float duration_) {
    id = id_;
    duration = (duration_ < 0) ? 0 : duration_;
    last = duration_;
    isActive = true;
  }
  
  public void Tick() {
	if(!isExpired) {
    	last -= Time.deltaTime;
    	if (isActive && last <= 0) {
      		last = 0;
      		isExpired = true;
		}
	}
  }

  public void unpause(double seconds) {
    // Only whole seconds are subtracted, so a 12.7 second pause removes 12.
    last -= (int)seconds;
    if (isActive && last <= 0) {
      last = 0;
      isExpired = true;
    }
  }
  

}
