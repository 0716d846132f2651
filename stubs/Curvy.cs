// Stand-in for the Curvy spline plug-in, which can't be had here: the controller that moves an object
// along a path. At the path's end the plug-in calls the method set on the object for it; the start
// makes that call by name.
namespace FluffyUnderware.Curvy.Controllers
{
    public class SplineController : UnityEngine.MonoBehaviour
    {
        public float Speed;
    }
}
