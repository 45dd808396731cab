#region Using Directives
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace YEngine
{
    /// <summary>
    /// How a GameObject's bounds are made when no BoundingBoxSize is given.
    /// </summary>
    public enum BoundingBoxTypes
    {
        /// <summary>From the model's bounding sphere.</summary>
        Sphere
    }

    /// <summary>
    /// A model placed in the world: position, rotation, scale, speed and bounds.
    /// </summary>
    public class GameObject
    {
        #region Fields
        Model model;
        BoundingSphere modelSphere;
        Vector3 position;
        Vector3 eulerRotation;
        Vector3 scale = Vector3.One;
        Vector3 boundingBoxSize;
        /// <summary>
        /// Used only after SetBoundaryPoints has set hasBoundary.
        /// </summary>
        Vector3 minPosition, maxPosition;
        bool hasBoundary;
        float speed = 1f;
        bool visible = true;
        bool isDisposable = true;

        /// <summary>
        /// The oriented box, kept in step with Position, EulerRotation, Scale and BoundingBoxSize.
        /// </summary>
        public OrientedBoundingBox obb = new OrientedBoundingBox();
        #endregion

        #region Properties
        public Model Model
        {
            get { return model; }
        }

        /// <summary>
        /// Position; kept inside the boundary points once they are set.
        /// </summary>
        public Vector3 Position
        {
            get { return position; }
            set
            {
                // Clamps each component separately. For example, min (0,0,0) and max (10,5,10)
                // turn (12,-1,3) into (10,0,3).
                position = hasBoundary ? Vector3.Clamp(value, minPosition, maxPosition) : value;
                UpdateObb();
            }
        }

        /// <summary>
        /// Rotation in radians about X (pitch), Y (yaw) and Z (roll).
        /// </summary>
        public Vector3 EulerRotation
        {
            get { return eulerRotation; }
            set { eulerRotation = value; UpdateObb(); }
        }

        public Vector3 Scale
        {
            get { return scale; }
            set { scale = value; UpdateObb(); }
        }

        public float Speed
        {
            get { return speed; }
            set { speed = value; }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; }
        }

        public bool IsDisposable
        {
            get { return isDisposable; }
            set { isDisposable = value; }
        }

        /// <summary>
        /// Full size of the bounding box, centred on Position (zero: use the model's sphere).
        /// </summary>
        public Vector3 BoundingBoxSize
        {
            get { return boundingBoxSize; }
            set { boundingBoxSize = value; UpdateObb(); }
        }

        public Vector3 MinPosition
        {
            get { return minPosition; }
        }

        public Vector3 MaxPosition
        {
            get { return maxPosition; }
        }

        public BoundingBox BoundingBox
        {
            get { return CreateBoundingBox(position, scale, boundingBoxSize, modelSphere); }
        }

        /// <summary>
        /// The same instance as the public obb field, so changes made through either are shared.
        /// </summary>
        public OrientedBoundingBox OrientedBoundingBox
        {
            get { return obb; }
        }
        #endregion

        public GameObject(ref Model model, Vector3 position, BoundingBoxTypes type)
        {
            this.model = model;
            modelSphere = GetModelSphere(model);
            // model and modelSphere must be set before this line, because the Position setter
            // rebuilds the obb from them.
            Position = position;
        }

        /// <summary>
        /// Sets the box Position must stay in, and moves Position into it.
        /// </summary>
        public void SetBoundaryPoints(Vector3 min, Vector3 max)
        {
            minPosition = min;
            maxPosition = max;
            hasBoundary = true;
            // Assigning Position again applies the new clamp to where the object already is.
            Position = position;
        }

        void UpdateObb()
        {
            // The box has no rotation of its own. Its half sizes become Extents, and the rotation
            // is added only through Orientation.
            BoundingBox box = BoundingBox;
            obb.Center = (box.Min + box.Max) / 2f;
            obb.Extents = (box.Max - box.Min) / 2f;
            obb.Orientation = MathUtil.Vector3ToMatrix(eulerRotation);
        }

        #region Bounds helpers
        /// <summary>
        /// The merged bounding sphere of a model's meshes (empty for no model).
        /// </summary>
        internal static BoundingSphere GetModelSphere(Model model)
        {
            // With no model, or a model without meshes, this stays a sphere of radius 0 at the
            // origin.
            BoundingSphere sphere = new BoundingSphere();
            if (model == null)
                return sphere;
            for (int i = 0; i < model.Meshes.Count; i++)
            {
                // The first mesh seeds the sphere, so an empty default sphere never gets merged
                // in.
                sphere = i == 0 ? model.Meshes[i].BoundingSphere
                    : BoundingSphere.CreateMerged(sphere, model.Meshes[i].BoundingSphere);
            }
            return sphere;
        }

        /// <summary>
        /// A box of the given size centred on position, or, with no size,
        /// the box around the scaled model sphere.
        /// </summary>
        internal static BoundingBox CreateBoundingBox(Vector3 position, Vector3 scale, Vector3 size, BoundingSphere sphere)
        {
            // An explicit size wins and is not multiplied by scale. Size (2,4,2) at the origin
            // gives Min (-1,-2,-1) and Max (1,2,1).
            if (size != Vector3.Zero)
                return new BoundingBox(position - size / 2f, position + size / 2f);

            // The sphere's centre offset is scaled per component, like the model.
            Vector3 center = position + sphere.Center * scale;
            // Uses the largest scale component so the box still holds the sphere when scale is
            // unequal. Radius 2 with scale (1,3,1) gives half size 6.
            Vector3 radius = new Vector3(sphere.Radius * Math.Max(scale.X, Math.Max(scale.Y, scale.Z)));
            return new BoundingBox(center - radius, center + radius);
        }
        #endregion
    }

    /// <summary>
    /// A box with its own orientation: Center, half sizes (Extents) and axes (Orientation).
    /// </summary>
    public class OrientedBoundingBox
    {
        public Vector3 Center;
        public Vector3 Extents;
        public Matrix Orientation = Matrix.Identity;

        /// <summary>
        /// Separating-axis test against another oriented box.
        /// </summary>
        public bool Intersects(ref OrientedBoundingBox other)
        {
            // Each box's three axes are Right, Up and Backward from its Orientation rows.
            Vector3[] a = { Orientation.Right, Orientation.Up, Orientation.Backward };
            Vector3[] b = { other.Orientation.Right, other.Orientation.Up, other.Orientation.Backward };
            Vector3 distance = other.Center - Center;

            for (int i = 0; i < 3; i++)
            {
                // Tests 15 axes in total: 3 face axes of each box and the 9 cross products of
                // their edges.
                if (IsSeparatingAxis(a[i], distance, a, b, other) || IsSeparatingAxis(b[i], distance, a, b, other))
                    return false;
                for (int j = 0; j < 3; j++)
                {
                    Vector3 axis = Vector3.Cross(a[i], b[j]);
                    // Nearly parallel edges give a near-zero cross product with no usable
                    // direction. The face axes already cover that case.
                    if (axis.LengthSquared() > 1e-6f && IsSeparatingAxis(axis, distance, a, b, other))
                        return false;
                }
            }
            return true;
        }

        bool IsSeparatingAxis(Vector3 axis, Vector3 distance, Vector3[] a, Vector3[] b, OrientedBoundingBox other)
        {
            // The axis is not normalised. Both sides of the test scale by its length equally, so
            // the comparison holds without normalising.
            float ra = Extents.X * Math.Abs(Vector3.Dot(a[0], axis)) + Extents.Y * Math.Abs(Vector3.Dot(a[1], axis))
                + Extents.Z * Math.Abs(Vector3.Dot(a[2], axis));
            float rb = other.Extents.X * Math.Abs(Vector3.Dot(b[0], axis)) + other.Extents.Y * Math.Abs(Vector3.Dot(b[1], axis))
                + other.Extents.Z * Math.Abs(Vector3.Dot(b[2], axis));
            // Strictly greater, so boxes that only touch count as intersecting.
            return Math.Abs(Vector3.Dot(distance, axis)) > ra + rb;
        }
    }
}
