/*
 * Sets the attached camera's orthographic size to 15 on wake and keeps a static instance through
 * which other code can call ZoomIn to shrink that size step by step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraCtrl : MonoBehaviour {
    public static CameraCtrl instance;
    void Awake()
    {
        instance = this;        
        gameObject.GetComponent<Camera>().orthographicSize = 15.0f;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    IEnumerator ZoomInIE()
    {
        float size = 15f;
        // Steps of 0.1 from 15 continue while the size is at least 8.67, so about 64 steps end
        // near 8.6.
        while(size >= 8.67f)
        {
            size -= 0.1f;
            this.gameObject.GetComponent<Camera>().orthographicSize = size;
            yield return new WaitForSecondsRealtime(0.003f);
        }
    }
    public void ZoomIn()
    {
        StartCoroutine(ZoomInIE());
    }
}
