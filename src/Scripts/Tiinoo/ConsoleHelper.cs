/*
 * Two interfaces for a device console list: one stores, fetches, removes and clears items and
 * tracks the selected one; the other draws a single row.
 */
namespace Tiinoo.DeviceConsole
{
    public interface ItemContainer
    {
        void AddItem(object item);

        object GetItem( int index);

        void RemoveItem(object item);

        void ClearItems();

        object GetCurSelectedItem();

        void SetCurSelectedItem(object item);
    }

    public interface ItemDrawer
    {
        void Draw(object item, bool isOddRow, bool isSelected);
    }
}
