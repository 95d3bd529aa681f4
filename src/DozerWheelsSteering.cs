/*
 * Steers a dozer's wheel joints by setting the position of the second LockController on each
 * cylindrical joint. Front joints receive the negated value and back joints the value itself. The
 * right side is driven with the negated input, so input 0.3 puts the left front at -0.3, the left
 * back at 0.3, the right front at 0.3 and the right back at -0.3.
 */
using AGXUnity;
using UnityEngine;

public class DozerWheelsSteering : MonoBehaviour
{
    public Constraint[] leftFrontCylindricalJoint;
    public Constraint[] leftbackCylindricalJoint;
    public Constraint[] rightFrontCylindricalJoint;
    public Constraint[] rightbackCylindricalJoint;
    public float wheelSteerMod = 1.0f;


    private void SetLeftSteer(float value)
    {
        foreach (var joint in leftFrontCylindricalJoint)
        {
            // Each joint needs at least two LockController components, because index 1 is read.
            joint.GetComponents<LockController>()[1].Position = -value;

        }
        foreach (var joint in leftbackCylindricalJoint)
        {
            joint.GetComponents<LockController>()[1].Position = value;

        }
    }

    private void SetRightSteer(float value)
    {
        foreach (var joint in rightFrontCylindricalJoint)
        {
            joint.GetComponents<LockController>()[1].Position = -value;

        }

        foreach (var joint in rightbackCylindricalJoint)
        {
            joint.GetComponents<LockController>()[1].Position = value;

        }
    }

    /// <summary>
    /// Positive and negative input take the same path; zero centres every joint.
    /// </summary>
    public void SelectSteerDirection(float sidewaysInput)
    {

        if (sidewaysInput > 0)
        {
            SetLeftSteer(sidewaysInput);
            SetRightSteer(-sidewaysInput);
        }
        else if (sidewaysInput < 0)
        {
            SetLeftSteer(sidewaysInput);
            SetRightSteer(-sidewaysInput);
        }
        else
        {
            SetLeftSteer(0);
            SetRightSteer(0);
        }
    }
}
