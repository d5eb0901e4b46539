// Stand-in for UnityEngine's Terrain and TerrainData: only the terrain's size (the map scales to it).
namespace UnityEngine
{
    public class Terrain : Behaviour
    {
        public TerrainData terrainData;
    }

    public class TerrainData : Object
    {
        public Vector3 size;
    }
}
