/*
 * Pairs an atlas name with sprite names listed by skin index.
 */
using System.Collections.Generic;

public class StyleStruct
{
	public string uiatlas;
	public List<string> spriteNames;
	
		
}
