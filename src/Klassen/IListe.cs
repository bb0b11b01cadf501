/*
 * Contract for a reader of one SharePoint list that returns its entries as objects, either all of
 * them or filtered by string parameters.
 */
using Microsoft.SharePoint;
using System.Collections.Generic;

namespace Dienstfahrten.Klassen
{
    interface IListe
    {
        string ListName { get; }

        SPWeb currentWeb { get; }

      
        SPList currentList { get; }

        List<object> ObjList { get; }

        List<object> getList();

        List<object> getListbyParam(params string[] query);
    }
}
