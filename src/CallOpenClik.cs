/*
 * Holds only empty Start, OnDisable and Show methods, so attaching it changes nothing.
 */
using UnityEngine;

public class CallOpenClik : MonoBehaviour {
    void Start()
    {        
    }

    void OnDisable()
    {     
    }


    void Show()
    {
    }
}
