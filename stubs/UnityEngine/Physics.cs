// Stand-in for the engine (not the engine itself): a camera looking straight down, box colliders,
// falling bodies, sound that prints what it would play, and on-screen text.

namespace UnityEngine
{
    public class Camera : Component
    {
        public const float pixelsPerUnit = 12;
        public float nearClipPlane = 0.3f;

        // The scene's camera: the screen's centre looks down on the camera's x and z.
        public static Camera mainCamera { get { return (Camera)FindObjectOfType(typeof(Camera)); } }

        // p is in screen pixels, y up; p.z is the depth below the camera.
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) / pixelsPerUnit, c.y - p.z,
                c.z + (p.y - Screen.height / 2f) / pixelsPerUnit);
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), new Vector3(0, -1, 0));
        }
    }

    public class BoxCollider : Component
    {
        public Vector3 center;
        public Vector3 size;
    }

    public static class Physics
    {
        // The nearest box collider, axis-aligned at its object's position, on a layer of the mask.
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
        {
            hit = new RaycastHit();
            float best = distance;
            bool fHit = false;
            foreach (GameObject go in Engine.scene.ToArray())
            {
                BoxCollider box = (BoxCollider)go.GetComponent(typeof(BoxCollider));
                if (box == null || ((1 << go.layer) & layerMask) == 0) continue;
                Vector3 min = go.transform.position + box.center - box.size * 0.5f;
                Vector3 max = min + box.size;
                float tNear = 0, tFar = best;
                float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
                float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
                float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
                for (int i = 0; i < 3 && tNear <= tFar; i++)
                {
                    if (d[i] == 0)
                    {
                        if (o[i] < lo[i] || o[i] > hi[i]) tNear = tFar + 1;
                        continue;
                    }
                    float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                    tNear = Mathf.Max(tNear, System.Math.Min(t1, t2));
                    tFar = System.Math.Min(tFar, Mathf.Max(t1, t2));
                }
                if (tNear <= tFar)
                {
                    best = tNear;
                    hit.point = ray.origin + ray.direction * tNear;
                    fHit = true;
                }
            }
            return fHit;
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity;
        public Vector3 velocity;
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        public bool ignoreListenerVolume;

        public void Play() { Engine.Print("play " + (clip == null ? "nothing" : clip.name)); }
        public void PlayOneShot(AudioClip c) { Engine.Print("play " + c.name); }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class GUIText : Component
    {
        public string text = "";
    }
}
