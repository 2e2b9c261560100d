// Stand-in for small Unity pieces (UnityEngine 3D body/collider data, UnityEngine.Rendering, UnityEngine.Assertions), not the real engine.

namespace UnityEngine
{
    /// <summary>3D body as plain data: no simulation runs.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
    }

    /// <summary>3D collider: a type only (no 3D queries exist here).</summary>
    public class Collider : Component { }
}

namespace UnityEngine.Rendering
{
    public class SortingGroup : Behaviour
    {
        public int sortingOrder { get; set; }
    }
}

namespace UnityEngine.Assertions
{
    /// <summary>Unity's assertions: the project only names the namespace (AttachComponent), so no member is called.</summary>
    public static class Assert
    {
    }
}
