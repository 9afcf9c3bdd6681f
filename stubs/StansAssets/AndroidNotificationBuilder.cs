// Stand-in for Stan's Assets' AndroidNotificationBuilder: one local notification's settings.
public class AndroidNotificationBuilder
{
    internal int id;
    internal string title;
    internal string message;
    internal int time;
    internal bool repeating;
    internal int repeatDelay;

    /// <summary>time: seconds from now.</summary>
    public AndroidNotificationBuilder(int id, string title, string message, int time)
    {
        this.id = id;
        this.title = title;
        this.message = message;
        this.time = time;
    }

    public void SetRepeating(bool repeating)
    {
        this.repeating = repeating;
    }

    /// <summary>delay: seconds between repeats.</summary>
    public void SetRepeatDelay(int delay)
    {
        repeatDelay = delay;
    }
}
