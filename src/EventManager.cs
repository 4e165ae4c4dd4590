using System;

/// <summary>
/// The game's events, through which the scripts talk to each other.
/// </summary>
public static class EventManager
{
    public static readonly GameEvent GameRestarted = new GameEvent();
    public static readonly GameEvent GameOver = new GameEvent();
    public static readonly GameEvent GamePaused = new GameEvent();
    public static readonly GameEvent GameResumed = new GameEvent();
    public static readonly GameEvent MainMenuOpened = new GameEvent();
    public static readonly GameEvent SoundOn = new GameEvent();
    public static readonly GameEvent SoundOff = new GameEvent();
    public static readonly GameEvent AdvertisingRequested = new GameEvent();
    public static readonly GameEvent AdvertisingLoaded = new GameEvent();
    public static readonly GameEvent AdvertisingFailedToLoad = new GameEvent();
    public static readonly GameEvent AdvertisingViewed = new GameEvent();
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
