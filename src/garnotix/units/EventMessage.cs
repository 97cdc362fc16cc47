/*
 * EventMessage carries a stop flag and a backward-linked chain of TouchTarget records; find walks
 * it newest to oldest, comparing with Equals.
 */
using System;

namespace garnotix.units
{
	public class EventMessage:Message
	{
		public bool stop=false;
		
		public TouchTarget target;
		
		public EventMessage ()
		{
		}
		
		public bool find(object obj)
		{
			TouchTarget temp=target;
			while(temp!=null)
			{
				if(obj.Equals(temp.target))
					return true;
				temp=temp.prev;
			}
			return false;
		}
		
	}
	
	public class TouchTarget
	{
		public object target;
		
		public TouchTarget prev;
	}
}
