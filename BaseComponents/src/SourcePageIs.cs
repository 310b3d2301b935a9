/*
 * Four values naming delivery pages, numbered from zero in declaration order.
 */
namespace de.bravavex.vellania.dd.BaseComponents {
    public enum SourcePageIs {
        MyDeliveries,
        OpenDeliveries,
        DeliveryDetails,
        ArchivedDeliveries
    }
}
