using System;
using UnityEngine;

/// <summary>
/// Class to handle delivery time label in NGui.
/// </summary>
public class NGuiDeliveryTime : MonoBehaviour {
    /// <summary>
    /// Clock icon sprite reference.
    /// </summary>
    public UISprite clockIcon;
    /// <summary>
    /// Time Label reference.
    /// </summary>
    public UILabel timeLabel;
    /// <summary>
    /// Background sprite reference.
    /// </summary>
    public UISprite background;
    /// <summary>
    /// Width of space between icon and time.
    /// </summary>
    public int spaceWidth;

    /// <summary>
    /// Set time label.
    /// </summary>
    /// <param name="time">Time to set in the label.</param>
    public void SetTime(TimeSpan time) {
        timeLabel.text = WaitingTimer.GetDeliveryTimeFormat(time);
        // Width is the gap plus the icon and label widths after local scale, each cut to int; e.g.
        // gap 10, icon 40 at scale 0.5 and label 100 at scale 1 give 130.
        background.width = spaceWidth + (int)(clockIcon.width * clockIcon.transform.localScale.x) + (int)(timeLabel.width * timeLabel.transform.localScale.x);
    }
}
