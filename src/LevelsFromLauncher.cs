using System;

/// <summary>
/// Houses and banned walls from the remote config, parsed when a house is built.
/// </summary>
public static class LevelsFromLauncher
{
    public static HousesData housesData;
    public static BannedWalls bannedWalls;
}

[Serializable]
public class HousesData
{
    public HouseData[] houses;
}

[Serializable]
public class HouseData
{
    public int level;
    public string[] walls;
}

[Serializable]
public class BannedWalls
{
    public string[] banned_walls;
}
