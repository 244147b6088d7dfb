/*
 * A last-in, first-out list of step names. getItem removes and returns the newest one, and returns
 * "" when nothing is left.
 */
using System;
using System.Collections.Generic;

namespace evlara.forms
    {
    public class StackClass
        {
        public List <String> items=new List<string> ();

        public void AddItem(String item) 
            {
            items.Add(item);
        
            }
        public String getItem() 
            {
            if (items.Count == 0) return "";
            String tmp = items[items.Count-1];
            items.RemoveAt(items.Count - 1);
            return tmp;
            }
        }
    }
