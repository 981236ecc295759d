/*
 * Forwards a touch to SynthesisItems on the RelicCircle of the object named Circle.
 */
using UnityEngine;

public class SynthesisButtonScript : MonoBehaviour
{
    
    public void GetTouched()
    {
        GameObject.Find("Circle").GetComponent<RelicCircle>().SynthesisItems();
    }
}
