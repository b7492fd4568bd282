/*
 * Zooms the scene's Cinemachine virtual camera to newSize, then restores an orthographic size of 5
 * after 2.5 seconds.
 */
using Cinemachine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TreeLook : MonoBehaviour
{
    public float newSize;

    CinemachineVirtualCamera vcam;

    bool isLooking;

    // Start is called before the first frame update
    void Start()
    {
        vcam = FindObjectOfType<CinemachineVirtualCamera>();
    }


    public void SwapCameraView()
    {
        // Calls made while the coroutine is running are ignored, so restores never overlap.
        if (isLooking)
        {
            return;
        }

        // If the size is not 5, it is set back to 5 instead of zooming.
        if (vcam.m_Lens.OrthographicSize == 5f)
        {
            vcam.m_Lens.OrthographicSize = newSize;
        }
        else
        {
            vcam.m_Lens.OrthographicSize = 5f;
        }

        StartCoroutine(CamCoroutine());
    }

    IEnumerator CamCoroutine()
    {
        isLooking = true;
        yield return new WaitForSeconds(2.5f);
        vcam.m_Lens.OrthographicSize = 5f;
        isLooking = false;
    }

}
