/*
 * Blurs the whole camera image through the material's blur passes each frame. When either filter
 * divisor is above 1, the image is first blurred into a smaller temporary texture and then
 * stretched back to the screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class MobileBlur : MonoBehaviour
{
    /// <summary>
    /// Static readonly fields are read once, when the type initializes, so a later change of
    /// resolution does not change the size of the temporary texture.
    /// </summary>
    static readonly int scrWidth=Screen.width;
    static readonly int scrHeight=Screen.height;

    static readonly int blurAmountId=Shader.PropertyToID("_BlurAmount");

    [Range(2,3)]
    public int KernelSize=2;
    
    [Range(0,5)]
    public float BlurAmount=2;
    
    [Range(1,5)]
    public int FilterHeight=1;
    [Range(1,5)]
    public int FilterWidth=1;

    public Material material;

    void OnRenderImage(RenderTexture source,RenderTexture destination)
    {
        //передать в шейдер коичество размытия
        material.SetFloat(blurAmountId,BlurAmount);

        if(FilterHeight!=1||FilterWidth!=1)
        {
            // Each screen side is divided by its own divisor, e.g. 1920x1080 with both divisors at
            // 2 gives a 960x540 buffer.
            RenderTexture filter=RenderTexture.GetTemporary(scrWidth/FilterWidth,scrHeight/FilterHeight);
            {
                // KernelSize 2 or 3 becomes shader pass 0 or 1.
                Graphics.Blit(source,filter,material,KernelSize-2);//компенсация 2  
                Graphics.Blit(filter,destination);      
            }
            // The buffer is released only after its second blit, because that blit reads from it.
            RenderTexture.ReleaseTemporary(filter);
            return;
        }
        Graphics.Blit(source,destination,material,KernelSize-2);//компенсация 2
    }

    /// <summary>
    /// Filter sets KernelSize from its slider, rounding down. Kernel sets both filter divisors to
    /// its rounded slider value.
    /// </summary>
    public void Blor(Slider slider){BlurAmount=slider.value;}
    public void Filter(Slider slider){KernelSize=Mathf.FloorToInt(slider.value);}
    public void Kernel(Slider slider){FilterHeight=Mathf.RoundToInt(slider.value);FilterWidth=Mathf.RoundToInt(slider.value);}
}
