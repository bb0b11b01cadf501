/*
 * Contract for one list entry whose values are set and checked as an object array, saved to the
 * list and loaded back by item id.
 */
using Dienstfahrten.Logging;
using Microsoft.SharePoint;

namespace Dienstfahrten.Klassen
{
    interface IListenEintrag
    {
        string ListName { get; }

        SPWeb currentWeb { get; }

        SPList currentList { get; }

        void setValues(params object[] values);

        bool saveToList();

        object getById( int id);

        bool validateData(params object[] values);

    }
}
