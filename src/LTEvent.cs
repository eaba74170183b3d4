/// <summary>
/// Plain holder pairing an event id with an untyped payload; the receiver casts data back to
/// whatever type the sender used.
/// </summary>
public class LTEvent
{
    // ID representing this event.  Use a unique ID for each event type in your system
    // so that you can check to the get the value then.  For example GOT_BADGE = 0, SCORE_CHANGED = 1.
    // Feel free to setup an enum to make it easier to follow.
    public int id;

    // A value that holds the data you want to pass within the event.  It is an object
    // so you have to cast to get the value out.  Can also be used to pass a generic object
    // that handles the event by using an interface & GetComponent.
    public object data;

    public LTEvent( int id, object data )
    {
        this.id = id;
        this.data = data;
    }

}
