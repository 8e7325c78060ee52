/*
 * Holds hall-of-fame statistics for saving: one time value and nine arrays of records, distances
 * and counters, sized two to nine entries in a new object.
 */
using System;
using System.Xml.Serialization;

[System.Serializable]
public class HallOfFameSaveData
{
    public float time;
    public float[] records = new float[5];
    public float[] distance = new float[8];
    public int[] collection = new int[7];
    public int[] collision = new int[7];
    public int[] death = new int[3];
    public int[] grinding = new int[3];
    public int[] dodged = new int[9];
    public int[] game = new int[4];
    public int[] minigame = new int[2];
}
