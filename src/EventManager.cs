using System;

/// <summary>
/// The game's events, through which the scripts talk to each other.
/// </summary>
public static class EventManager
{
    public static readonly GameEvent GameRestarted = new();
    public static readonly GameEvent GameOver = new();
    public static readonly GameEvent GamePaused = new();
    public static readonly GameEvent GameResumed = new();
    public static readonly GameEvent MainMenuOpened = new();
    public static readonly GameEvent SoundOn = new();
    public static readonly GameEvent SoundOff = new();
    public static readonly GameEvent AdvertisingRequested = new();
    public static readonly GameEvent AdvertisingLoaded = new();
    public static readonly GameEvent AdvertisingFailedToLoad = new();
    public static readonly GameEvent AdvertisingViewed = new();
}

/// <summary>
/// One event: Publish calls every subscribed listener.
/// </summary>
public class GameEvent
{
    private Action listeners;

    public void Subscribe(Action listener)
    {
        listeners += listener;
    }

    public void Unsubscribe(Action listener)
    {
        listeners -= listener;
    }

    public void Publish()
    {
        listeners?.Invoke();
    }
}
