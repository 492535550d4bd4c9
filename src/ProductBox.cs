/*
 * Runs the shop screen. Each product's click goes to OnProductClick, which picks gem, dollar or
 * gold payment and asks for confirmation. A dollar purchase goes through Store.Charge and finishes
 * only when paid. BuyProduct adds the product's rewards, takes off its prices and refreshes the
 * information bar. The selected product is stored in a field, because the confirmation callbacks
 * take no arguments.
 */
using UnityEngine;

public class ProductBox : MonoBehaviour
{
    // Variables
    public Product[] products;
    public tk2dUIItem close_button;
    public KpMessageBox yn_box;
    public KpMessageBox ok_box;

    [HideInInspector]
    public GlobalInformationBar global_info_bar;

    private Product product;

    // Unity
    void Awake()
    {
        // Looked up by tag only if no bar was assigned beforehand.
        if (global_info_bar == null)
        {
            global_info_bar = GameObject.FindWithTag("GIB").GetComponent<GlobalInformationBar>();
        }

        for (int i = 0; i < products.Length; i++)
        {
            products[i].on_click = OnProductClick;
        }
    }

    void OnEnable()
    {
        close_button.OnClickUIItem += OnButtonClick;
    }

    void OnDisable()
    {
        close_button.OnClickUIItem -= OnButtonClick;
    }

    // Implementations
    private void OnButtonClick(tk2dUIItem item)
    {
        if (item == close_button)
        {
            // Closing destroys the whole shop box, not just hides it.
            Destroy(gameObject);
        }
    }

    private void OnProductClick(Product product)
    {
        // Kept here because BuyProduct and StartBill run later from callbacks and read it.
        this.product = product;

        // Prices are checked in the order gem, dollar, gold, and the first positive one sets the
        // dialog; if all are zero, clicking does nothing.
        if (product.price_gem > 0)
        {
            if (GameDB.gem >= product.price_gem)
            {
                KpMessageBox.Show(yn_box,
                                            product.title.text,
                                            KpExtendedMethod.Tr("ARE_YOU_SURE_BUY"),
                                            BuyProduct);
            }
            else
            {
                KpMessageBox.Show(ok_box, KpExtendedMethod.Tr("SORRY"), KpExtendedMethod.Tr("REQUIRE_GEM"));
            }
        }
        else if (product.price_dollar > 0f)
        {
            KpMessageBox.Show(yn_box,
                                        product.title.text,
                                        KpExtendedMethod.Tr("ARE_YOU_SURE_BUY"),
                                        StartBill);
        }
        else if (product.price_gold > 0)
        {
            if (GameDB.gold >= product.price_gold)
            {
                KpMessageBox.Show(yn_box,
                                            product.title.text,
                                            KpExtendedMethod.Tr("ARE_YOU_SURE_BUY"),
                                            BuyProduct);
            }
            else
            {
                KpMessageBox.Show(ok_box, KpExtendedMethod.Tr("SORRY"), KpExtendedMethod.Tr("REQUIRE_GOLD"));
            }
        }
    }

    /// <summary>
    /// Asks the store to charge the product's dollar price; the product is given only when paid.
    /// </summary>
    private void StartBill()
    {
        Store.Charge(product.title.text, product.price_dollar, OnBillDone);
    }

    /// <summary>
    /// An unpaid or cancelled charge ends silently, with no message.
    /// </summary>
    private void OnBillDone(bool paid)
    {
        if (paid)
        {
            BuyProduct();
        }
    }

    private void BuyProduct()
    {
        if (KpDB.SoundOn)
        {
            GetComponent<AudioSource>().Play();
        }

        KpMessageBox.Show(ok_box, product.title.text, KpExtendedMethod.Tr("BUY_COMPLETE_MSG"));
        // Rewards are added first, then prices taken off; for example 10 gems, product gem 3,
        // bonus_gem 1 and price_gem 5 give 10 + 3 + 1 - 5 = 9.
        GameDB.gold += product.gold;
        GameDB.gold += product.bonus_gold;
        GameDB.gem += product.gem;
        GameDB.gem += product.bonus_gem;
        GameDB.stamina += product.stamina;

        GameDB.gem -= product.price_gem;
        GameDB.gold -= product.price_gold;

        // Redraws the top bar so the new gold, gem and stamina show.
        global_info_bar.Refresh();
    }

}
