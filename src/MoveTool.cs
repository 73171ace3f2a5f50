/*
 * Moves and rotates the object's transform toward a target. MoveTo starts a smooth move after a
 * delay. Waitting waits, then jumps straight to the target. Update advances whichever mode its
 * flags enable. Both modes share the target, delay and callback fields, so a later call overwrites
 * an earlier pending one. Angles are converted through MathTool.Do360To180 so targets and current
 * angles are compared in the same form.
 */
using System;
using System.Collections;
using Tools;
using UnityEngine;

public class MoveTool : MonoBehaviour
{
    private bool    m_bIsMoving;
    private bool    m_bIsRotation;
    private bool    m_bIsWaiting;
    private Transform m_CurTrans;
    private Vector3 m_vMovePos;
    private Vector3 m_vMoveAngle;
    private Transform     m_Trans;

    /// <summary>
    /// Delay before movement starts in MoveTo, or before the jump in Waitting.
    /// </summary>
    private float m_fDeleyTime = 0.0f;
    /// <summary>
    /// Time elapsed in Waitting; only Waitting resets it.
    /// </summary>
    private float m_fCurTime = 0.0f;

    private float m_fMoveSpeed = 15.0f;
    private float m_fRotationSpeed = 20.0f;

    private Action m_CallBack = null;

    /// <summary>
    /// Scratch vector reused each frame by DoRotation.
    /// </summary>
    Vector3  vRotation;
    
    void Awake()
    {
        m_Trans = transform;
    }

    public void MoveTo(Vector3 vPos, Vector3 vAngle, float MoveSpeed = 15.0f, float RotationSpeed = 20.0f, float fDelayTime = 2.0f, Action CallBack = null)
    {
        m_fMoveSpeed = MoveSpeed;
        m_fRotationSpeed = RotationSpeed;
        m_vMovePos = vPos;
        m_vMoveAngle = MathTool.Do360To180(vAngle);
        m_CallBack = CallBack;
        m_fDeleyTime = fDelayTime;
        // The flags are not set until the coroutine's delay ends, so Update does nothing until
        // then.
        StartCoroutine(EnterMoveToState());
    }

    public void Waitting(Vector3 vPos, Vector3 vAngle, float fDelay, Action CallBack = null)
    {
        m_vMovePos = vPos;
        m_vMoveAngle = MathTool.Do360To180(vAngle);
        m_fDeleyTime = fDelay;
        m_fCurTime = 0f;
        m_CallBack = CallBack;
        m_bIsWaiting = true;
    }

    void Update()
    {
        float _fDeltaTime = Time.deltaTime;
        if (m_bIsMoving || m_bIsRotation)
            SimulateMoveToState(_fDeltaTime);

        if (m_bIsWaiting)
            SimulateWaitState(_fDeltaTime);
    }

    private IEnumerator EnterMoveToState()
    {
        yield return new WaitForSeconds(m_fDeleyTime);
        m_bIsMoving = true;
        m_bIsRotation = true;
    }

    private void SimulateMoveToState(float fDeltaTime)
    {
        DoMove(fDeltaTime);
        DoRotation(fDeltaTime);
        
        // After both flags clear, Update stops calling this method, so the callback fires once, in
        // the frame the last axis or position arrives.
        if (!m_bIsMoving && !m_bIsRotation && m_CallBack != null)
            m_CallBack();
        
    }


    private void SimulateWaitState(float fDeltaTime)
    {
        // Uses world position and eulerAngles, while MoveTo works in local space.
        if (m_fCurTime >= m_fDeleyTime)
        {
            m_Trans.position = m_vMovePos;
            m_Trans.eulerAngles = m_vMoveAngle;
            m_bIsWaiting = false;
            if (m_CallBack != null)
                m_CallBack();
        }
        else
        {
            // Elapsed time grows only in frames before the threshold, so the jump happens in the
            // first frame after the delay has passed.
            m_fCurTime += fDeltaTime;
        }
    }

    private void DoMove(float fDeltaTime)
    {
        if (m_bIsMoving)
        {
            // Distance per frame. For example, speed 15 at 0.02 s per frame gives 0.3 units, and
            // the object snaps to the target once it is within 0.3.
            float _fStep = m_fMoveSpeed * fDeltaTime;
            if (Vector3.Distance(m_Trans.localPosition, m_vMovePos) <= _fStep)
            {
                m_Trans.localPosition = m_vMovePos;
                m_bIsMoving = false;
            }
            else
            {
                // Moving along the normalised direction keeps the speed constant regardless of
                // distance.
                Vector3 _vDir = (m_vMovePos - m_Trans.localPosition).normalized;
                m_Trans.localPosition += _vDir * _fStep;
            }
        }
    }

    private void DoRotation(float fDeltaTime)
    {
        if (m_bIsRotation)
        {
            // Degrees per frame for each axis. For example, speed 20 at 0.05 s per frame gives 1
            // degree.
            float _fStep = fDeltaTime * m_fRotationSpeed;
            int endedAxes = 0;

            vRotation.x = m_Trans.localEulerAngles.x;
            vRotation.y = m_Trans.localEulerAngles.y;
            vRotation.z = m_Trans.localEulerAngles.z;
            vRotation = MathTool.Do360To180(vRotation);

            // The snap test uses the plain difference. The size and direction of each step come
            // from MathTool.CalcAngleDeltaAround180.
            if (Mathf.Abs(m_vMoveAngle.x - vRotation.x) <= _fStep)
            {
                vRotation.x = m_vMoveAngle.x;
                endedAxes++;
            }
            else
            {
                vRotation.x += MathTool.CalcAngleDeltaAround180(vRotation.x, m_vMoveAngle.x, _fStep);
            }

            if (Mathf.Abs(m_vMoveAngle.y - vRotation.y) <= _fStep)
            {
                vRotation.y = m_vMoveAngle.y;
                endedAxes++;
            }
            else
            {
                vRotation.y += MathTool.CalcAngleDeltaAround180(vRotation.y, m_vMoveAngle.y, _fStep);
            }

            if (Mathf.Abs(m_vMoveAngle.z - vRotation.z) <= _fStep)
            {
                vRotation.z = m_vMoveAngle.z;
                endedAxes++;
            }
            else
            {
                vRotation.z += MathTool.CalcAngleDeltaAround180(vRotation.z, m_vMoveAngle.z, _fStep);
            }

            m_Trans.localEulerAngles = vRotation;

            // Rotation ends only when all three axes have snapped in the same frame.
            if (endedAxes >= 3)
                m_bIsRotation = false;
        }
    }

}
