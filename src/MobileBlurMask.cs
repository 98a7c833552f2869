/*
 * Blends a blurred copy of the camera image with the sharp image according to a mask texture. Each
 * frame the blur passes fill a temporary buffer at reduced size, that buffer is bound to the
 * material, and pass 2 writes the mixed result to the screen.
 */
using UnityEngine;
public class MobileBlurMask : MonoBehaviour
{
    static readonly int scrWidth=Screen.width;
    static readonly int scrHeight=Screen.height;

    static readonly int blurAmountId=Shader.PropertyToID("_BlurAmount");
    static readonly int maskTextureId=Shader.PropertyToID("_MaskTex");
    static readonly int blurTextureId=Shader.PropertyToID("_BlurTex");

    [Range(2,3)]
    public int KernelSize=2;

    [Range(0,5)]
    public float BlurAmount=2;
    
    [Range(1,5)]
    public int FilterHeight=1;
    [Range(1,5)]
    public int FilterWidth=1;

    public Material material;
    public Texture2D maskTexture;

    void OnRenderImage(RenderTexture source,RenderTexture destination)
    {
        //передать в шейдер коичество размытия
        material.SetFloat(blurAmountId,BlurAmount);

        //установка масочной текстуры
        material.SetTexture(maskTextureId,maskTexture);
        // If no mask is assigned, a white texture is bound in its place, so the shader always gets
        // a mask.
        if(maskTexture==null)
        {
            material.SetTexture(maskTextureId,Texture2D.whiteTexture);
        }else
        {
            material.SetTexture(maskTextureId,maskTexture);
        }

        //высчитывание  размытой текстуры
        RenderTexture blurTexture=RenderTexture.GetTemporary(scrWidth/FilterWidth,scrHeight/FilterHeight,0,source.format);
        // The pass chosen from KernelSize must run before the blurred texture is bound, since pass
        // 2 reads the finished blur.
        Graphics.Blit(source,blurTexture,material,KernelSize-2);//компенсация 2

        material.SetTexture(blurTextureId,blurTexture);

        //блюр текстуры с маской
        // Pass 2 combines the sharp source with the blurred texture under the mask.
        Graphics.Blit(source,destination,material,2);
        // The buffer is released only after the final blit, which samples it through the material.
        RenderTexture.ReleaseTemporary(blurTexture);
    }
}
