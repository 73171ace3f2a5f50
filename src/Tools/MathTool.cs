/*
 * Angle helpers for turning Euler angles into forward vectors and back, and for signed angles in
 * the range -180 to 180. The two CalcAngleDeltaAround180 overloads choose the shorter way between
 * two such angles; one returns a fixed signed step and the other the full signed difference.
 */
using UnityEngine;
namespace Tools
{
    public class MathTool
    {
        static Vector2 ScreenSize = Vector2.zero;


        /// <summary>
        /// 换算成Z轴正方向
        /// </summary>
        /// <param name="EularAngle">欧拉角</param>
        /// <returns>以Z轴为方向的单位向量</returns>
        public static Vector3 AngleToForward(Vector3 EularAngle)
        {
            // Rotates the +Z axis by the given Euler angles.
            return (Quaternion.Euler(EularAngle) * Vector3.forward).normalized;
        }

        public static Vector3 ForwardToAngle(Vector3 Forward)
        {
            // A zero vector has no direction, so zero angles are returned.
            if (Forward==Vector3.zero)
            {
                return Forward;
            }
            // eulerAngles gives each component in 0 to 360.
            return Quaternion.LookRotation(Forward).eulerAngles;
        }

        public static Vector3 WorldPosToNGUIPos(Camera camera,Vector3 worldPos)
        {
            return worldPos;
        }
        public static Vector3 RotationAngle(Vector3 vStartDir, Vector3 vEndDir)
        {
            // The difference is taken per component of 0–360 angles, so it can leave -180..180:
            // start y 350, end y 10 gives -340.
            return ForwardToAngle(vEndDir) - ForwardToAngle(vStartDir);
        }
        public static Vector3 Do360To180(Vector3 vAngle)
        {
            // Only values of 180 or more change: 270 becomes -90 and 180 becomes -180; negative
            // input is left as is.
            if (vAngle.x >= 180)
                vAngle.x -= 360;
            if (vAngle.y >= 180)
                vAngle.y -= 360;
            if (vAngle.z >= 180)
                vAngle.z -= 360;
            return vAngle;
        }

        //rotation
        public static float CalcAngleDeltaAround180(float fCurAngle, float fDescAngle, float speed)
        {
            // Same sign means no crossing of 0 or ±180, so the direct way is taken; a zero angle
            // makes the product 0 and goes to the crossing path.
            if (fCurAngle * fDescAngle > 0)
                return fDescAngle >= fCurAngle ? speed : -speed;

            float deltaA1 = 0;
            // deltaA is the arc through 0; deltaA1 below is the arc through ±180, and a tie keeps
            // the arc through 0.
            float deltaA = Mathf.Abs(fCurAngle) + Mathf.Abs(fDescAngle);

            if (fCurAngle > 0)
                deltaA1 += 180.0f - fCurAngle;
            else
                deltaA1 += 180.0f + fCurAngle;

            if (fDescAngle > 0)
                deltaA1 += 180.0f - fDescAngle;
            else
                deltaA1 += 180.0f + fDescAngle;

            // Example: current 170, target -170 gives deltaA 340 and deltaA1 20, so the shorter
            // arc goes past 180 and +speed is returned.
            if (deltaA1 >= deltaA)
                return fCurAngle > 0 ? -speed : speed;
            else
                return fCurAngle > 0 ? speed : -speed;
        }
        public static float CalcAngleDeltaAround180(float fCurAngle, float fDescAngle)
        {
            if (fCurAngle * fDescAngle > 0)
                return fDescAngle - fCurAngle;

            float deltaA1 = 0;
            float deltaA = Mathf.Abs(fCurAngle) + Mathf.Abs(fDescAngle);

            if (fCurAngle > 0)
                deltaA1 += 180.0f - fCurAngle;
            else
                deltaA1 += 180.0f + fCurAngle;

            if (fDescAngle > 0)
                deltaA1 += 180.0f - fDescAngle;
            else
                deltaA1 += 180.0f + fDescAngle;

            // With current 10 and target -10, deltaA 20 is shorter than deltaA1 340, so -20 is
            // returned.
            if (deltaA1 >= deltaA)
                return fCurAngle > 0 ? -deltaA : deltaA;
            else
                return fCurAngle > 0 ? deltaA1 : -deltaA1;

        }

    }

}
