/*
 * Retention view model that reuses RetainPurchaseBaseModel's loading, pricing and purchase
 * behavior unchanged.
 */
namespace CADViewer.Pay.ViewModel
{
    public class LYRetainTestViewModel : RetainPurchaseBaseModel
    {

    }
}
