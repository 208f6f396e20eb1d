// Unity engine stand-in: Quaternion, as the engine defines it.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Quaternion : IEquatable<Quaternion>
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity { get { return new Quaternion(0F, 0F, 0F, 1F); } }

        public static Quaternion operator *(Quaternion lhs, Quaternion rhs)
        {
            return new Quaternion(
                lhs.w * rhs.x + lhs.x * rhs.w + lhs.y * rhs.z - lhs.z * rhs.y,
                lhs.w * rhs.y + lhs.y * rhs.w + lhs.z * rhs.x - lhs.x * rhs.z,
                lhs.w * rhs.z + lhs.z * rhs.w + lhs.x * rhs.y - lhs.y * rhs.x,
                lhs.w * rhs.w - lhs.x * rhs.x - lhs.y * rhs.y - lhs.z * rhs.z);
        }

        // Rotates the point by the rotation.
        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            float x2 = rotation.x * 2F;
            float y2 = rotation.y * 2F;
            float z2 = rotation.z * 2F;
            float xx = rotation.x * x2;
            float yy = rotation.y * y2;
            float zz = rotation.z * z2;
            float xy = rotation.x * y2;
            float xz = rotation.x * z2;
            float yz = rotation.y * z2;
            float wx = rotation.w * x2;
            float wy = rotation.w * y2;
            float wz = rotation.w * z2;

            Vector3 res;
            res.x = (1F - (yy + zz)) * point.x + (xy - wz) * point.y + (xz + wy) * point.z;
            res.y = (xy + wz) * point.x + (1F - (xx + zz)) * point.y + (yz - wx) * point.z;
            res.z = (xz - wy) * point.x + (yz + wx) * point.y + (1F - (xx + yy)) * point.z;
            return res;
        }

        public static Quaternion Inverse(Quaternion rotation)
        {
            return new Quaternion(-rotation.x, -rotation.y, -rotation.z, rotation.w);
        }

        // Rotation by z degrees around the z axis, then x degrees around the x axis, then y degrees around the y axis.
        public static Quaternion Euler(float x, float y, float z)
        {
            double hx = x * Mathf.Deg2Rad * 0.5;
            double hy = y * Mathf.Deg2Rad * 0.5;
            double hz = z * Mathf.Deg2Rad * 0.5;
            double cx = Math.Cos(hx), sx = Math.Sin(hx);
            double cy = Math.Cos(hy), sy = Math.Sin(hy);
            double cz = Math.Cos(hz), sz = Math.Sin(hz);
            // q = qY * qX * qZ
            double qx = cy * sx * cz + sy * cx * sz;
            double qy = sy * cx * cz - cy * sx * sz;
            double qz = cy * cx * sz - sy * sx * cz;
            double qw = cy * cx * cz + sy * sx * sz;
            return new Quaternion((float)qx, (float)qy, (float)qz, (float)qw);
        }

        public static Quaternion Euler(Vector3 euler)
        {
            return Euler(euler.x, euler.y, euler.z);
        }

        public Vector3 eulerAngles { get { return MakePositive(ToEulerDegrees(this)); } }

        public static Quaternion LookRotation(Vector3 forward)
        {
            return LookRotation(forward, Vector3.up);
        }

        // Forward becomes the z axis, and the y axis is as close to upwards as it can be.
        // A zero forward gives the identity; a forward parallel to upwards gives the shortest rotation from the z axis to forward.
        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            double fx = forward.x, fy = forward.y, fz = forward.z;
            double fmag = Math.Sqrt(fx * fx + fy * fy + fz * fz);
            if (fmag < Vector3.kEpsilon)
                return identity; // the engine logs "Look rotation viewing vector is zero"
            fx /= fmag; fy /= fmag; fz /= fmag;

            // x = upwards x z
            double ux = upwards.x, uy = upwards.y, uz = upwards.z;
            double xx = uy * fz - uz * fy;
            double xy = uz * fx - ux * fz;
            double xz = ux * fy - uy * fx;
            double xmag = Math.Sqrt(xx * xx + xy * xy + xz * xz);
            if (xmag < Vector3.kEpsilon)
                return FromZAxisTo(fx, fy, fz);
            xx /= xmag; xy /= xmag; xz /= xmag;

            // y = z x x
            double yx = fy * xz - fz * xy;
            double yy = fz * xx - fx * xz;
            double yz = fx * xy - fy * xx;

            // Matrix with columns x, y, z; m[row, column].
            double[,] m = new double[3, 3]
            {
                { xx, yx, fx },
                { xy, yy, fy },
                { xz, yz, fz },
            };
            return FromMatrix(m);
        }

        // Shortest rotation taking (0, 0, 1) to the unit vector (tx, ty, tz).
        private static Quaternion FromZAxisTo(double tx, double ty, double tz)
        {
            double dot = tz;
            if (dot < -0.999999)
                return new Quaternion(1F, 0F, 0F, 0F); // half turn around the x axis
            // axis = (0,0,1) x t = (-ty, tx, 0)
            double qx = -ty, qy = tx, qz = 0.0, qw = 1.0 + dot;
            double n = Math.Sqrt(qx * qx + qy * qy + qz * qz + qw * qw);
            return new Quaternion((float)(qx / n), (float)(qy / n), (float)(qz / n), (float)(qw / n));
        }

        private static Quaternion FromMatrix(double[,] m)
        {
            double qx, qy, qz, qw;
            double trace = m[0, 0] + m[1, 1] + m[2, 2];
            if (trace > 0.0)
            {
                double root = Math.Sqrt(trace + 1.0);
                qw = 0.5 * root;
                root = 0.5 / root;
                qx = (m[2, 1] - m[1, 2]) * root;
                qy = (m[0, 2] - m[2, 0]) * root;
                qz = (m[1, 0] - m[0, 1]) * root;
            }
            else
            {
                int[] next = { 1, 2, 0 };
                int i = 0;
                if (m[1, 1] > m[0, 0]) i = 1;
                if (m[2, 2] > m[i, i]) i = 2;
                int j = next[i];
                int k = next[j];
                double root = Math.Sqrt(m[i, i] - m[j, j] - m[k, k] + 1.0);
                double[] q = new double[3];
                q[i] = 0.5 * root;
                root = 0.5 / root;
                qw = (m[k, j] - m[j, k]) * root;
                q[j] = (m[j, i] + m[i, j]) * root;
                q[k] = (m[k, i] + m[i, k]) * root;
                qx = q[0]; qy = q[1]; qz = q[2];
            }
            double n = Math.Sqrt(qx * qx + qy * qy + qz * qz + qw * qw);
            return new Quaternion((float)(qx / n), (float)(qy / n), (float)(qz / n), (float)(qw / n));
        }

        // Euler angles in degrees for the rotation R = Ry * Rx * Rz (the engine's order), each in -180..180.
        private static Vector3 ToEulerDegrees(Quaternion q)
        {
            double x = q.x, y = q.y, z = q.z, w = q.w;
            double xx = x * x, yy = y * y, zz = z * z;
            double xy = x * y, xz = x * z, yz = y * z;
            double wx = w * x, wy = w * y, wz = w * z;

            double m00 = 1.0 - 2.0 * (yy + zz);
            double m01 = 2.0 * (xy - wz);
            double m02 = 2.0 * (xz + wy);
            double m10 = 2.0 * (xy + wz);
            double m11 = 1.0 - 2.0 * (xx + zz);
            double m12 = 2.0 * (yz - wx);
            double m22 = 1.0 - 2.0 * (xx + yy);

            double cosX = Math.Sqrt(m10 * m10 + m11 * m11);
            double ex, ey, ez;
            // Within about 0.1 degree of looking straight along the y axis the angles are snapped, as the engine does,
            // since float noise would make y and z meaningless there.
            if (cosX > 0.002)
            {
                ex = Math.Atan2(-m12, cosX);
                ey = Math.Atan2(m02, m22);
                ez = Math.Atan2(m10, m11);
            }
            else if (m12 < 0.0)
            {
                // Looking straight down the y axis: not unique, the engine puts it all in y.
                ex = Math.PI * 0.5;
                ey = Math.Atan2(m01, m00);
                ez = 0.0;
            }
            else
            {
                ex = -Math.PI * 0.5;
                ey = Math.Atan2(-m01, m00);
                ez = 0.0;
            }
            double r2d = 180.0 / Math.PI;
            return new Vector3((float)(ex * r2d), (float)(ey * r2d), (float)(ez * r2d));
        }

        private static Vector3 MakePositive(Vector3 euler)
        {
            float negativeFlip = -0.0001f * Mathf.Rad2Deg;
            float positiveFlip = 360.0f + negativeFlip;

            if (euler.x < negativeFlip) euler.x += 360.0f;
            else if (euler.x > positiveFlip) euler.x -= 360.0f;

            if (euler.y < negativeFlip) euler.y += 360.0f;
            else if (euler.y > positiveFlip) euler.y -= 360.0f;

            if (euler.z < negativeFlip) euler.z += 360.0f;
            else if (euler.z > positiveFlip) euler.z -= 360.0f;

            return euler;
        }

        public override bool Equals(object other)
        {
            if (!(other is Quaternion)) return false;
            return Equals((Quaternion)other);
        }

        public bool Equals(Quaternion other)
        {
            return x.Equals(other.x) && y.Equals(other.y) && z.Equals(other.z) && w.Equals(other.w);
        }

        public override int GetHashCode()
        {
            return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1);
        }

        public override string ToString()
        {
            IFormatProvider p = CultureInfo.InvariantCulture.NumberFormat;
            return "(" + x.ToString("F5", p) + ", " + y.ToString("F5", p) + ", " + z.ToString("F5", p) + ", " + w.ToString("F5", p) + ")";
        }
    }
}
