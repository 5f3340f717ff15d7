/*
 * Camera image effect that blurs the rendered frame. OnRenderImage shrinks the source to an eighth
 * of its width and height, runs two four-tap blur passes through temporary render textures, and
 * copies the result to the destination. Start disables the component when image effects or the
 * shader are unsupported. The material is created on first use and destroyed on disable.
 */
using System;
using UnityEngine;

/// <summary>
/// 3D模糊效果.
/// </summary>
[ExecuteInEditMode]
[AddComponentMenu("TortaDor/ImageEffect/Blurbox")]
public class ImageEffect_BlurBox : MonoBehaviour
{
    //图片特效shader
    public Shader BlurBoxShader;
    //材质.
    Material BlurBoxMaterial;

    //模糊尺寸.
    [Range(0.0f, 1.0f)]
    public float BlurSize = 0.5f;

    // Use this for initialization
    void Start()
    {
        // Start replaces any shader set in the inspector with the one found by name.
        BlurBoxShader = Shader.Find("TortaDor/ImageEffect/Unlit/BlurBox");
        if (!SystemInfo.supportsImageEffects)
        {
            enabled = false;
            return;
        }

        if (!BlurBoxShader || !BlurBoxShader.isSupported)
            enabled = false;
    }

    //获取材质.
    Material material
    {
        get
        {
            if (BlurBoxMaterial == null)
            {
                BlurBoxMaterial = new Material(BlurBoxShader);
                // HideAndDontSave keeps the material out of the scene and out of saving, which is
                // why OnDisable destroys it explicitly.
                BlurBoxMaterial.hideFlags = HideFlags.HideAndDontSave;
            }
            return BlurBoxMaterial;
        }
    }

    // Performs one blur iteration.
    public void FourTapCone(RenderTexture source, RenderTexture dest, int iteration)
    {
        // The tap offset grows with each pass: with BlurSize 0.5, pass 0 uses 0.5 and pass 1 uses
        // 1.0.
        float off = BlurSize * iteration + 0.5f;
        Graphics.BlitMultiTap(source, dest, material,
        new Vector2(-off, -off),
        new Vector2(-off, off),
        new Vector2(off, off),
        new Vector2(off, -off)
        );
    }

    // Downsamples the texture.
    void DownSample4x(RenderTexture source, RenderTexture dest)
    {
        float off = 1.0f;
        Graphics.BlitMultiTap(source, dest, material,
        new Vector2(off, off),
        new Vector2(-off, off),
        new Vector2(off, off),
        new Vector2(off, -off)
        );
    }

    //渲染图片.
    void OnRenderImage(RenderTexture sourceTexture, RenderTexture destTexture)
    {
        // A BlurSize of zero or a missing shader skips the blur and copies the frame unchanged.
        if (BlurSize != 0 && BlurBoxShader != null)
        {
            //缩小取样.
            int WPic = sourceTexture.width / 8;
            // A 1920 by 1080 frame is blurred at 240 by 135.
            int HPic = sourceTexture.height / 8;
            RenderTexture buffer = RenderTexture.GetTemporary(WPic, HPic, 0);
            DownSample4x(sourceTexture, buffer);

            //模糊处理.
            for (int i = 0; i < 2; i++) //模糊迭代次数.
            {
                // Each pass reads the previous buffer into a new one and releases the old one
                // straight away, so at most two temporary textures are held at once.
                RenderTexture buffer2 = RenderTexture.GetTemporary(WPic, HPic, 0);
                FourTapCone(buffer, buffer2, i);
                RenderTexture.ReleaseTemporary(buffer);
                buffer = buffer2;
            }
            Graphics.Blit(buffer, destTexture);
            RenderTexture.ReleaseTemporary(buffer);
        }
        else
        {
            //没模糊处理，直接渲染原图.
            Graphics.Blit(sourceTexture, destTexture);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnDisable()
    {
        if (BlurBoxMaterial)
            DestroyImmediate(BlurBoxMaterial);
    }
}
