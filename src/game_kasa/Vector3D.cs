namespace game_kasa
{
    /// <summary>
    /// A point or a velocity in global (map) units: x to the right, y up (one floor is
    /// Camera.DEPART_GLOBAL_BLOCK_H), z the depth into the floor (0 at the front edge of the
    /// passage, 96 at the shop fronts).
    /// </summary>
    public class Vector3D
    {
        public float x;
        public float y;
        public float z;

        public Vector3D()
        {
        }

        public Vector3D(float x, float y, float z)
        {
            Set(x, y, z);
        }

        public void Set(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public void Set(Vector3D v)
        {
            Set(v.x, v.y, v.z);
        }

        public void Add(Vector3D v)
        {
            x += v.x;
            y += v.y;
            z += v.z;
        }
    }
}
