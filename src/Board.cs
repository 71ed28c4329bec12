using System;

/// <summary>
/// An entry of Company.Board, saved with the company. Nothing reads a member of it.
/// </summary>
[Serializable]
public class Board
{
    public Board()
    {
    }

    public Board(Board copy)
    {
    }
}
