/*
 * STAND-IN of Unity's UI Image, which is not served here: only the sprite it shows.
 */
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }
}
