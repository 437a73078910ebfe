/*
 * Named string constants for game-start and level-start event ids.
 */
using UnityEngine;
public class AnEvent
{
    public const string GAME_START = "ON_GAME_START";
    public const string LEVEL_START = "ON_LEVEL_START";
}
