/*
 * Plain data that pairs a day number with a title and message text.
 */
using UnityEngine;

public class NoticeDayMessage {
    public int day;
    public string title;
    public string message;
    
}
