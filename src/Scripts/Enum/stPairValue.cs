using UnityEngine;

//Structure to store the pair if available 
//we need to pass it here since we need to check for pair inside a thread
//so can't access Text objects, buttons, etc from other thread
//so we save the value here
public struct stPairValue{
    /// <summary>
    /// Being a struct, it is copied by value, so edits to a copy never reach the original.
    /// </summary>
    public int iPairType;           //Indicate the type of pair available
    public int iPairValue;          //If 3 of kind , four of kind, five of kind there this value will be set to indicate the higher value
    public int iProcessedDiceNo;    //Indicate the processed Diceno so that if a pair is already found it doesn't count that are part of other pair again 
}
