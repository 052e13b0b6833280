// Part of the stand-in engine's physics: a collider's shape in world space, either a capsule (a segment with a
// radius; a sphere is a capsule of length zero) or an axis-aligned box, with the overlap, distance and ray tests
// that the physics queries and the contact step need.
using System;

namespace UnityEngine.StandIn
{
    internal struct Shape
    {
        public bool isBox;
        public Vector3 a;
        public Vector3 b;
        public float radius;
        public Vector3 center;
        public Vector3 extents;

        public static Shape Capsule(Vector3 a, Vector3 b, float radius)
        {
            return new Shape { a = a, b = b, radius = Math.Max(0f, radius), center = (a + b) * 0.5f };
        }

        public static Shape Sphere(Vector3 c, float radius) { return Capsule(c, c, radius); }

        public static Shape Box(Vector3 center, Vector3 extents)
        {
            return new Shape { isBox = true, center = center, extents = Abs(extents) };
        }

        private static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }

        public Shape Moved(Vector3 offset)
        {
            Shape s = this;
            s.a += offset;
            s.b += offset;
            s.center += offset;
            return s;
        }

        public Bounds Bounds
        {
            get
            {
                if (isBox) return new Bounds(center, extents * 2f);
                Vector3 r = new Vector3(radius, radius, radius);
                Vector3 lo = Vector3.Min(a, b) - r, hi = Vector3.Max(a, b) + r;
                return new Bounds((lo + hi) * 0.5f, hi - lo);
            }
        }

        /// <summary>The smallest half-size: how far it may move between two overlap tests without being skipped.</summary>
        public float MinSize
        {
            get { return isBox ? Math.Min(extents.x, Math.Min(extents.y, extents.z)) : radius; }
        }

        public Vector3 ClosestPoint(Vector3 p)
        {
            if (isBox)
            {
                Vector3 lo = center - extents, hi = center + extents;
                return new Vector3(Mathf.Clamp(p.x, lo.x, hi.x), Mathf.Clamp(p.y, lo.y, hi.y), Mathf.Clamp(p.z, lo.z, hi.z));
            }
            Vector3 onSegment = ClosestOnSegment(a, b, p);
            Vector3 d = p - onSegment;
            float m = d.magnitude;
            if (m <= radius) return p;
            return onSegment + d * (radius / m);
        }

        public bool Contains(Vector3 p)
        {
            if (isBox)
            {
                Vector3 d = p - center;
                return Math.Abs(d.x) <= extents.x && Math.Abs(d.y) <= extents.y && Math.Abs(d.z) <= extents.z;
            }
            return (p - ClosestOnSegment(a, b, p)).sqrMagnitude <= radius * radius;
        }

        public static bool Overlap(Shape x, Shape y)
        {
            if (x.isBox && y.isBox)
            {
                Vector3 d = x.center - y.center;
                return Math.Abs(d.x) <= x.extents.x + y.extents.x && Math.Abs(d.y) <= x.extents.y + y.extents.y
                    && Math.Abs(d.z) <= x.extents.z + y.extents.z;
            }
            if (x.isBox) return Overlap(y, x);
            if (y.isBox) return SegmentBoxDistance(x.a, x.b, y.center, y.extents) <= x.radius;
            Vector3 c1, c2;
            float r = x.radius + y.radius;
            return SegmentSegmentSqr(x.a, x.b, y.a, y.b, out c1, out c2) <= r * r;
        }

        // ---- geometry helpers ----

        public static Vector3 ClosestOnSegment(Vector3 a, Vector3 b, Vector3 p)
        {
            Vector3 ab = b - a;
            float len = Vector3.Dot(ab, ab);
            if (len <= 1E-12f) return a;
            float t = Mathf.Clamp01(Vector3.Dot(p - a, ab) / len);
            return a + ab * t;
        }

        private static float PointBoxDistance(Vector3 p, Vector3 center, Vector3 extents)
        {
            Vector3 d = p - center;
            float dx = Math.Max(0f, Math.Abs(d.x) - extents.x);
            float dy = Math.Max(0f, Math.Abs(d.y) - extents.y);
            float dz = Math.Max(0f, Math.Abs(d.z) - extents.z);
            return (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }

        /// <summary>The distance from a segment to a box; the distance to a convex set is convex along the segment.</summary>
        private static float SegmentBoxDistance(Vector3 a, Vector3 b, Vector3 center, Vector3 extents)
        {
            float lo = 0f, hi = 1f;
            for (int i = 0; i < 40; i++)
            {
                float m1 = lo + (hi - lo) / 3f, m2 = hi - (hi - lo) / 3f;
                if (PointBoxDistance(a + (b - a) * m1, center, extents) < PointBoxDistance(a + (b - a) * m2, center, extents)) hi = m2;
                else lo = m1;
            }
            float best = PointBoxDistance(a + (b - a) * ((lo + hi) * 0.5f), center, extents);
            return Math.Min(best, Math.Min(PointBoxDistance(a, center, extents), PointBoxDistance(b, center, extents)));
        }

        /// <summary>The squared distance between two segments and their closest points (Ericson, Real-Time Collision Detection).</summary>
        private static float SegmentSegmentSqr(Vector3 p1, Vector3 q1, Vector3 p2, Vector3 q2, out Vector3 c1, out Vector3 c2)
        {
            const float eps = 1E-12f;
            Vector3 d1 = q1 - p1, d2 = q2 - p2, r = p1 - p2;
            float a = Vector3.Dot(d1, d1), e = Vector3.Dot(d2, d2), f = Vector3.Dot(d2, r);
            float s, t;
            if (a <= eps && e <= eps)
            {
                s = t = 0f;
            }
            else if (a <= eps)
            {
                s = 0f;
                t = Mathf.Clamp01(f / e);
            }
            else
            {
                float c = Vector3.Dot(d1, r);
                if (e <= eps)
                {
                    t = 0f;
                    s = Mathf.Clamp01(-c / a);
                }
                else
                {
                    float bb = Vector3.Dot(d1, d2);
                    float denom = a * e - bb * bb;
                    s = denom > eps ? Mathf.Clamp01((bb * f - c * e) / denom) : 0f;
                    t = (bb * s + f) / e;
                    if (t < 0f)
                    {
                        t = 0f;
                        s = Mathf.Clamp01(-c / a);
                    }
                    else if (t > 1f)
                    {
                        t = 1f;
                        s = Mathf.Clamp01((bb - c) / a);
                    }
                }
            }
            c1 = p1 + d1 * s;
            c2 = p2 + d2 * t;
            return (c1 - c2).sqrMagnitude;
        }

        // ---- rays ----

        /// <summary>The first point where a ray (unit direction) enters the shape; a ray that starts inside does not hit it.</summary>
        public bool Raycast(Vector3 origin, Vector3 dir, float maxDistance, out float distance)
        {
            distance = float.PositiveInfinity;
            if (Contains(origin)) return false;
            if (isBox) return RayBox(origin, dir, maxDistance, out distance);
            float t;
            if (RaySphere(origin, dir, a, radius, out t) && t < distance)
            {
                distance = t;
            }
            if (RaySphere(origin, dir, b, radius, out t) && t < distance)
            {
                distance = t;
            }
            Vector3 axis = b - a;
            float len = axis.magnitude;
            if (len > 1E-6f)
            {
                Vector3 u = axis / len;
                Vector3 m = origin - a;
                Vector3 md = m - u * Vector3.Dot(m, u);
                Vector3 nd = dir - u * Vector3.Dot(dir, u);
                float qa = Vector3.Dot(nd, nd);
                if (qa > 1E-12f)
                {
                    float qb = 2f * Vector3.Dot(md, nd);
                    float qc = Vector3.Dot(md, md) - radius * radius;
                    float disc = qb * qb - 4f * qa * qc;
                    if (disc >= 0f)
                    {
                        t = (-qb - (float)Math.Sqrt(disc)) / (2f * qa);
                        float along = Vector3.Dot(m + dir * t, u);
                        if (t >= 0f && along >= 0f && along <= len && t < distance)
                        {
                            distance = t;
                        }
                    }
                }
            }
            return distance < float.PositiveInfinity && distance <= maxDistance;
        }

        private static bool RaySphere(Vector3 origin, Vector3 dir, Vector3 c, float r, out float t)
        {
            t = 0f;
            Vector3 m = origin - c;
            float b = Vector3.Dot(m, dir);
            float cc = Vector3.Dot(m, m) - r * r;
            if (cc > 0f && b > 0f) return false;
            float disc = b * b - cc;
            if (disc < 0f) return false;
            t = -b - (float)Math.Sqrt(disc);
            if (t < 0f) return false;
            return true;
        }

        private bool RayBox(Vector3 origin, Vector3 dir, float maxDistance, out float distance)
        {
            distance = float.PositiveInfinity;
            float tmin = 0f, tmax = maxDistance;
            int hitAxis = -1;
            for (int i = 0; i < 3; i++)
            {
                float o = origin[i], d = dir[i], lo = center[i] - extents[i], hi = center[i] + extents[i];
                if (Math.Abs(d) < 1E-12f)
                {
                    if (o < lo || o > hi) return false;
                    continue;
                }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                if (t1 > t2)
                {
                    float tmp = t1;
                    t1 = t2;
                    t2 = tmp;
                }
                if (t1 > tmin)
                {
                    tmin = t1;
                    hitAxis = i;
                }
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) return false;
            }
            if (hitAxis < 0) return false;
            distance = tmin;
            return true;
        }
    }
}
