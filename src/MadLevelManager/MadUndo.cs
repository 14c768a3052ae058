/*
 * Static undo helpers whose bodies are all empty, so every call does nothing. RecordObject2 only
 * forwards to RecordObject and LegacyRegisterUndo, which are no-ops as well.
 */
using System;
using UnityEngine;

namespace MadLevelManager
{
  public class MadUndo
  {
    
    
    public static void LegacyRegisterSceneUndo(string name) { }
    
    
    public static void LegacyRegisterUndo(UnityEngine.Object obj, string name) 
    {
    }

    public static void DestroyObjectImmediate(UnityEngine.GameObject gameObject) { }
    
    
    public static void RecordObject(UnityEngine.Object obj, string name) { }
    
    
    public static void RecordObject2(UnityEngine.Object obj, string name) 
    {
      MadUndo.RecordObject(obj, name);
      MadUndo.LegacyRegisterUndo(obj, name);
    }
    
    
    public static void RegisterCreatedObjectUndo(UnityEngine.Object obj, string name) { }
  }
}
