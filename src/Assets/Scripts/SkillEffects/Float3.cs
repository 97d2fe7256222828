/*
 * Serializable three-float value that converts to and from Vector3 and Color; colour conversion
 * keeps only RGB, dropping alpha on the way in and restoring it as 1 on the way out.
 */
using System;
using UnityEngine;

[System.Serializable]
public struct Float3
{
    public float x;
    public float y;
    public float z;

    public Float3(float X, float Y, float Z)
    {
        x = X;
        y = Y;
        z = Z;
    }

    public Float3(Vector3 vec3)
    {
        x = vec3.x;
        y = vec3.y;
        z = vec3.z;
    }

    public Float3(Color col3)
    {
        x = col3.r;
        y = col3.g;
        z = col3.b;
    }

    public Vector3 ToVector3()
    {
        return new Vector3(x,y,z);
    }

    public Color ToColor()
    {
        return new Color(x,y,z,1.0f);
    }

}
