/*
 * Serializable record pairing a level number with the spawn definition for its stick men.
 */
using System;

[Serializable]
public class LevelInfo
{
    public int levelNumber;
    public StickManSpawnDef LevelSpawner;
}
