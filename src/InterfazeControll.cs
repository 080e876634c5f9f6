/*
 * Keeps the HUD in step with the player. Handlers subscribed to the player's OnHit and OnHeal
 * events switch the stamina icons between the good and bad sprites. The echo bar slides
 * horizontally with barScrollRange, which the player fills and empties.
 */
using UnityEngine;
using UnityEngine.UI;

public class InterfazeControll : MonoBehaviour
{
    public static InterfazeControll instance;

    //Stamina variables
    public Sprite goodHealth;
    public Sprite badHealth;
    public Image[] staminaImages;

    //EchoBar Varilables
    public RectTransform ecoBar;
    [Range(0,1.0f)]public float barScrollRange = 1;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

        foreach(Image img in staminaImages)
        {
            img.sprite = goodHealth;
        }

        // Needs FreeCharacterControll.instance already set by its Awake. These handlers run after
        // the player's own RemoveStamina, so they see the updated stamina.
        FreeCharacterControll.instance.OnHit += RemoveStamina;
        FreeCharacterControll.instance.OnHeal += AddStamina;
    }
    
    public void RemoveStamina()
    {
        // Stamina is already decremented here, so a hit from 3 greys index 2, the third icon.
        staminaImages[FreeCharacterControll.instance.stamina].sprite = badHealth;
    }

    public void AddStamina()
    {
        if(FreeCharacterControll.instance.stamina <= staminaImages.Length)
        {
            staminaImages[FreeCharacterControll.instance.stamina - 1].sprite = goodHealth;

        }
        else
        {
            FreeCharacterControll.instance.stamina = 3;
        }
    }

    // Update is called once per frame
    void Update()
    {

        // Maps barScrollRange 0 to x = -400 and 1 to x = -138; 0.5 gives -269.
        ecoBar.anchoredPosition = new Vector3(-400 + barScrollRange * (262 /1.0f), ecoBar.anchoredPosition.y, 0);

     

    }
}
