// Stands in for Google2u's runtime: the base class and interfaces that the generated tables in src/ use.
using System.Collections.Generic;
using UnityEngine;

namespace Google2u
{
    public abstract class Google2uComponentBase : MonoBehaviour
    {
        public abstract void AddRowGeneric(List<string> input);
        public abstract void Clear();
    }

    public interface IGoogle2uDB
    {
        IGoogle2uRow GetGenRow(string in_RowString);
    }

    public interface IGoogle2uRow
    {
        string GetStringData(string colID);
    }
}
