/*
 * STAND-IN of Unity's SortingGroup, which is not served here: only its sort order.
 */
namespace UnityEngine.Rendering
{
    public class SortingGroup : Component
    {
        public int sortingOrder;
    }
}
