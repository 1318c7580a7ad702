/*
 * Base for SDA processing events: it links each event into a parent-child tree and resolves the
 * diagram object the event belongs to. Assigning ParentProcessingEvent records the parent and
 * appends this event to the parent's child list. When the parent is a message, the event also
 * takes the message's destination object.
 */
using System;
using System.Collections;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.SDA;

namespace Elrevia.Together.DiagramInteraction.SDA
{
	/// <summary>
	/// Summary description for SdaProcessingEventImpl.
	/// </summary>
	public abstract class SdaProcessingEventImpl : SdaPropertyMapImpl, SdaProcessingEvent
	{
		private SdaProcessingEvent   ms_parentProcessingEvent = null;
        private SdaObject            ms_object = null;
		private IList                m_listChildNodes = new ArrayList();
	
		public SdaProcessingEventImpl()
		{
		}

		public SdaProcessingEventImpl(SdaProcessingEvent parentEvent)
		{
			ParentProcessingEvent = parentEvent;
            if(parentEvent is Elrevia.Together.OpenAPI3.SDA.Events.SdaMessage)
            {
                ms_object = ((Elrevia.Together.OpenAPI3.SDA.Events.SdaMessage) parentEvent).DestinationObject;            
            }
		}

        virtual public System.Collections.IEnumerator childProcessingEvents()
		{			
			return m_listChildNodes.GetEnumerator();
		}
		
		public void addChildProcessingEvent(SdaProcessingEvent childEvent)
		{
			m_listChildNodes.Add(childEvent);
		}

		/// <summary>
		/// When no object was set on this event, the getter asks the parent, recursing up the
		/// chain, so a block under a message reports that message's destination object.
		/// </summary>
		virtual public SdaObject Object
		{
			get
			{
				if (ms_object == null)
				{
					return ParentProcessingEvent.Object;
				}
				else{
					return ms_object;
				}
			}
			set
			{
				ms_object = value;
			}
		}

		virtual public SdaProcessingEvent ParentProcessingEvent
		{
			get
			{
				return ms_parentProcessingEvent;
			}
			// A parent that is not an SdaProcessingEventImpl is recorded but gets no child entry,
			// since only this class keeps the child list; children stay in the order they were
			// attached.
			set
			{
				ms_parentProcessingEvent = value;
				SdaProcessingEventImpl parentEvent = ms_parentProcessingEvent as SdaProcessingEventImpl; 
				if (parentEvent != null)
				{
					parentEvent.addChildProcessingEvent(this);
				}
                if (value is Elrevia.Together.OpenAPI3.SDA.Events.SdaMessage)
                {
                    ms_object = ((Elrevia.Together.OpenAPI3.SDA.Events.SdaMessage)value).DestinationObject;
                }
			}
		}

		/// <summary>
		/// Subclasses override this with their own kind; the base reports UNKNOWN.
		/// </summary>
		virtual public SdaEventType Type
		{
			get
			{
				return SdaEventType.UNKNOWN;
			}
		}

		abstract public object accept(SdaProcessingEventVisitor visitor, object o);
	}
}
