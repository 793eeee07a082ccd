/*
 * Holds five solution slots, A to E, each a set of flags: whether the solution exists, whether it
 * has been filtered, and one flag per filter A to E. ResetSolution is the only logic here, and it
 * clears every flag of all five slots.
 */
using System;
using UnityEngine;

public class AlchemicSolution : MonoBehaviour
{
    /// <summary>
    /// Serializable so Unity saves each slot's flags and shows them in the Inspector.
    /// </summary>
    [Serializable]
    public class Solution
    {
        public bool exists;
        public bool isFiltered;
        public bool FilterA;
        public bool FilterB;
        public bool FilterC;
        public bool FilterD;
        public bool FilterE;
    }
    public Solution A, B, C, D, E;
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Sets all 35 flags (five slots times seven) to false. It dereferences each slot, so all five
    /// must be assigned.
    /// </summary>
    public void ResetSolution()
    {
        A.exists = false;
        A.isFiltered = false;
        A.FilterA = false;
        A.FilterB = false;
        A.FilterC = false;
        A.FilterD = false;
        A.FilterE = false;

        B.exists = false;
        B.isFiltered = false;
        B.FilterA = false;
        B.FilterB = false;
        B.FilterC = false;
        B.FilterD = false;
        B.FilterE = false;

        C.exists = false;
        C.isFiltered = false;
        C.FilterA = false;
        C.FilterB = false;
        C.FilterC = false;
        C.FilterD = false;
        C.FilterE = false;

        D.exists = false;
        D.isFiltered = false;
        D.FilterA = false;
        D.FilterB = false;
        D.FilterC = false;
        D.FilterD = false;
        D.FilterE = false;

        E.exists = false;
        E.isFiltered = false;
        E.FilterA = false;
        E.FilterB = false;
        E.FilterC = false;
        E.FilterD = false;
        E.FilterE = false;
    }
}
