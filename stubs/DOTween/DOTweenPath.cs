// Stand-in for DOTween's DOTweenPath component (DG.Tweening), not the real library: it only holds the
// path's waypoints, as world positions, in the list the project reads (wps). It plays nothing by itself.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenPath : MonoBehaviour
    {
        public List<Vector3> wps = new List<Vector3>();
    }
}
