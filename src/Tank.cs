/// <summary>
/// Declares two tank enums: four facing directions, and an idle or moving state for each direction.
/// </summary>
public class Tank {

    public enum Direction
    {
        Up,
        Down,
        Right,
        Left
    }

    public enum State
    {
        IdleUp,
        IdleDown,
        IdleRight,
        IdleLeft,
        MoveUp,
        MoveDown,
        MoveRight,
        MoveLeft
    }

    

    

    
}
