public class GameEvent
{
    public class OnPlayerPassRingEvent
    {
    }

    public class OnPlayerPassAllRingEvent
    {
    }

    public class OnPlayerStatusChange
    {
        public int LifeAdd;
        public int ScoreAdd;
    }
}

/// <summary>
/// One shared instance of T.
/// </summary>
public class SingletonClass<T> where T : new()
{
    public static readonly T Instance = new T();
}
