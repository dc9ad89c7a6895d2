// Stands in for the game server: one piece of furniture of a role's house, as the stand-in keeps it.
using System.Text.Json.Serialization;

public class GSFurniture
{
    public int index { get; set; }
    public int tid { get; set; }
    // 0 in the store, 1 put in the house at its cells, facing dir.
    public int statu { get; set; }
    public int dir { get; set; }
    public int cellX { get; set; }
    public int cellZ { get; set; }
    // The role that uses it, 0 while free; not kept.
    [JsonIgnore]
    public long user { get; set; }

    // The piece as the client is told of it.
    public T Info<T>() where T : UEGSS2CSyncFurnitureInfo.Furniture_Info_GS, new()
    {
        return new T { index = index, tid = tid, statu = statu, dir = dir, cellX = cellX, cellZ = cellZ };
    }
}
