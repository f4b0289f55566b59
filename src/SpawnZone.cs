/*
 * Picks a random point in the rectangle spanned by the world positions of the BottomLeft and
 * TopRight transforms, ignoring z.
 */
using UnityEngine;

public class SpawnZone : MonoBehaviour {
    
    public Transform BottomLeft;
    public Transform TopRight;
    
    public Vector2 GetRandomCoordinate()
    {
        // Float Random.Range includes both ends, so points on the rectangle's edges can come back.
        Vector2 randomCoord = new Vector2(){x = UnityEngine.Random.Range(BottomLeft.position.x, TopRight.position.x),
                                            y = UnityEngine.Random.Range(BottomLeft.position.y, TopRight.position.y)};
        return randomCoord;
    }
}
