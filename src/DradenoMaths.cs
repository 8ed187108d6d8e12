using UnityEngine;

namespace DradenoMaths
{
    public static class Geometry
    {
        /// <summary>
        /// Crossing of two segments on the ground (x, z). No crossing gives the zero vector.
        /// </summary>
        public static bool AreLineSegmentsCrossing(Vector3 _A1, Vector3 _A2, Vector3 _B1, Vector3 _B2, out Vector3 _Intersection)
        {
            _Intersection = Vector3.zero;
            Vector2 l_P = _A1.ToVector2(), l_R = _A2.ToVector2() - l_P;
            Vector2 l_Q = _B1.ToVector2(), l_S = _B2.ToVector2() - l_Q;
            float l_Denominator = l_R.x * l_S.y - l_R.y * l_S.x;
            if (Mathf.Abs(l_Denominator) < 1e-6f)
            {
                return false;
            }
            Vector2 l_QP = l_Q - l_P;
            float l_T = (l_QP.x * l_S.y - l_QP.y * l_S.x) / l_Denominator;
            float l_U = (l_QP.x * l_R.y - l_QP.y * l_R.x) / l_Denominator;
            if (l_T < 0f || l_T > 1f || l_U < 0f || l_U > 1f)
            {
                return false;
            }
            _Intersection = Vector3.Lerp(_A1, _A2, l_T);
            return true;
        }

        /// <summary>
        /// Where a ray meets a plane. A ray parallel to the plane or pointing away gives the zero
        /// vector.
        /// </summary>
        public static bool LinePlaneIntersection(out Vector3 _Intersection, Vector3 _LinePoint, Vector3 _LineDirection, Vector3 _PlaneNormal, Vector3 _PlanePoint)
        {
            _Intersection = Vector3.zero;
            float l_Dot = Vector3.Dot(_LineDirection, _PlaneNormal);
            if (Mathf.Abs(l_Dot) < 1e-6f)
            {
                return false;
            }
            float l_Distance = Vector3.Dot(_PlanePoint - _LinePoint, _PlaneNormal) / l_Dot;
            if (l_Distance < 0f)
            {
                return false;
            }
            _Intersection = _LinePoint + _LineDirection * l_Distance;
            return true;
        }
    }
}
