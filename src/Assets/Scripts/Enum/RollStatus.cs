using UnityEngine;

//Enum to indicate the state of dice's roll 
public enum RollStatus{
    eROLL_READY,            //The dice is ready to be rolled - tapRoll button enabled - allStop disabled
    eROLL_ROLLING,          //The dice is in rolling state i.e. initial time before it stops
    eROLL_COMPLELTE,        //All the dice has stoppped their roll 
    eROLL_ELIGIBLE          //The dice has stopped their roll but eligibil hasn't been checked yet
}
