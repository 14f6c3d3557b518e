/*
 * Shows a power-up as a button with a use count, an icon and a cooldown timer mask. Initialize
 * loads the quantity and sprite. OnClick spends one use, raises buttonTapped and locks the button
 * while RestoreButton drains the mask. IncreasePowerUp, started as a coroutine by its caller, adds
 * a use, undims the icon and pulses the button's scale.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
[RequireComponent(typeof(Button))]
public class PowerUpItem : MonoBehaviour
{
    /// <summary>
    /// Stays 0 until Initialize copies the quantity, and changes without touching purchaseDetail.
    /// </summary>
    private int availableCount = 0; 
    public Text count;
    public PurchaseDetails purchaseDetail;
    public event Action<PurchaseDetails> buttonTapped;

    public Image icon;
    /// <summary>
    /// OnClick clears this and only RestoreButton sets it again, so taps during the cooldown are
    /// ignored.
    /// </summary>
    private bool interactable = true;

    public Image timerMask;
    private void Start()
    {
        // At start of new screen, clear any leftover timer mask
        timerMask.fillAmount = 0;
    }
    public void ButtonClicked()
    {
        Debug.Log("Clicked");
        timerMask.gameObject.SetActive(true);
    }
    public void Initialize(PurchaseDetails item,Sprite iconImage)
    {
        purchaseDetail = item;
        count.text =item.Quantity.ToString();
        availableCount = item.Quantity;
        icon.sprite = iconImage;
    }
    


    // The event system calls this method when you click the button
    public void OnClick()
    {
        if (interactable == false)
            return;
    
        // Nothing is consumed unless a listener is subscribed. The lock and the cooldown start
        // only when a power-up is used.
        if (buttonTapped != null)
        {
            if(availableCount <= 0)
            {
                // Takes this object's own Image color, lowers its alpha to 0.2 and applies it to
                // the icon.
                var tempColor = this.gameObject.GetComponent<Image>().color;
                tempColor.a = 0.2f;
                icon.color =tempColor;
                return;
            }

                
            // Locking before the event fires means a listener that calls OnClick again cannot
            // spend a second use.
            interactable = false;
            StartCoroutine(RestoreButton());
            availableCount--;
            buttonTapped(purchaseDetail);
            UpdateText();
        }
    }

    // Drains the timer mask over the cooldown duration,
    // then makes this button interactable again
    IEnumerator RestoreButton()
    {
        float duration = 15;
        float normalizedTime = 0;
        while (normalizedTime <= 1f)
        {
            timerMask.fillAmount = 1 - normalizedTime;
            // With a 15 second duration at 60 frames per second, each frame adds about 0.0011, so
            // the mask empties after roughly 900 frames.
            normalizedTime += Time.deltaTime / duration;
            yield return null;
        }
        Debug.Log("Button Restored");
        interactable = true;
    }

    private void UpdateText()
    {
        count.text = availableCount.ToString();
    }

    public IEnumerator IncreasePowerUp()
    {
        availableCount++;
        count.text = availableCount.ToString();
        icon.color = new Color(icon.color.r, icon.color.g, icon.color.b, 1f);

        Vector3 actualScale = transform.localScale;                   
        Vector3 targetScale = new Vector3(1.35f, 1.35f, 1.35f);      
        int scaleDuration = 2;                                        
        AudioSource sound = GetComponent<AudioSource>();
        if (Globals.appSettings.IsSound)
        {
            sound.Play();
        }
        // Each half takes about two seconds, so the pulse lasts about four seconds before the
        // sound stops.
        for (float t = 0; t < 1; t += Time.deltaTime / scaleDuration)
        {
            transform.localScale = Vector3.Lerp(actualScale, targetScale, t);
            yield return null;
        }
        for (float t = 0; t < 1; t += Time.deltaTime / scaleDuration)
        {
            transform.localScale = Vector3.Lerp(targetScale, actualScale, t);
            yield return null;
        }
        sound.Stop();
    }

}
