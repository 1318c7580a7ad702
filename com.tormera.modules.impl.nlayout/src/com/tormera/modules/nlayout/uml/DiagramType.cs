using String = System.String;

namespace com.tormera.modules.nlayout.uml
{
	
	/**
	* This class represents and identifies the various types of UML diagrams: activity diagram,
	* collaboration diagram, class diagram, component diagram, deployment diagram, sequence diagram, 
	* state diagram and use case diagram.
	*/
	
	public partial class DiagramType
	{
		
		
		/**
		* Activity diagram.
		*/
		public const sbyte ACTIVITY = 2;
		
		/**
		* Class diagram.
		*/
		public const sbyte CLASS = 4;
		
		/**
		* Collaboration diagram.
		*/
		public const sbyte COLLABORATION = 7;
		
		/**
		* Component diagram.
		*/
		public const sbyte COMPONENT = 11;
		
		/**
		* Deployment diagram.
		*/
		public const sbyte DEPLOYMENT = 16;
		
		/**
		* Sequence diagram.
		*/
		public const sbyte SEQUENCE = 17;
		
		/**
		* State diagram.
		*/
		public const sbyte STATE = 21;
		
		/**
		* UseCase diagram.
		*/
		public const sbyte USE_CASE = 24;
		
		/**
		* Wrong type.
		*/
		public const sbyte WRONG_TYPE = 26;
		
		/**
		* Default diagram type.
		*/
		public const sbyte DEFAULT_DIAGRAM_TYPE = CLASS;
		
		/**
		* Activity diagram name
		*/
		public const System.String ACTIVITY_NAME = "ACTIVITY";
		
		/**
		* Class diagram name
		*/
		public const System.String CLASS_NAME = "CLASS";
		
		/**
		* Collaboration diagram name
		*/
		public const System.String COLLABORATION_NAME = "COLLABORATION";
		
		/**
		* Component diagram name
		*/
		public const System.String COMPONENT_NAME = "COMPONENT";
		
		/**
		* Deployment diagram name
		*/
		public const System.String DEPLOYMENT_NAME = "DEPLOYMENT";
		
		/**
		* Sequence diagram name
		*/
		public const System.String SEQUENCE_NAME = "SEQUENCE";
		
		/**
		* State diagram name
		*/
		public const System.String STATE_NAME = "STATE";
		
		/**
		* Use case diagram name
		*/
		public const System.String USE_CASE_NAME = "USECASE";
		
		/**
		* Wrong type name
		*/
		public const System.String WRONG_TYPE_NAME = "WRONG_TYPE";
		
		/**
		* Class diagram type constant.
		*/
		public static readonly DiagramType CLASS_DIAGRAM_TYPE;
		
		/**
		* Component diagram type constant.
		*/
		public static readonly DiagramType COMPONENT_DIAGRAM_TYPE;
		
		/**
		* Activity diagram type constant.
		*/
		public static readonly DiagramType ACTIVITY_DIAGRAM_TYPE;
		
		/**
		* State diagram type contstant.
		*/
		public static readonly DiagramType STATE_DIAGRAM_TYPE;
		
		/**
		* UseCase diagram type constant.
		*/
		public static readonly DiagramType USECASE_DIAGRAM_TYPE;
		
		/**
		* Sequence diagram type constant.
		*/
		public static readonly DiagramType SEQUENCE_DIAGRAM_TYPE;
		
		/**
		* Deployment diagram type constant
		*/
		public static readonly DiagramType DEPLOYMENT_DIAGRAM_TYPE;
		
        /**
        * Collaboration diagram type constant
        */
        public static readonly DiagramType COLLABORATION_DIAGRAM_TYPE;
		
		/**
		* Builds a type instance.
		* @param type the type to be builded.
		* @param invertseHierarchyPrescription the new value of the flag which tells
		* whether for this specific diagram the inverse order of the hierarchical
		* links is used or not.
		* @param theWholeGraphIsUnderLayout whether the whole graph instance is 
		* to be layouted or not.
		*/
		private DiagramType(System.SByte type, System.Boolean invertseHierarchyPrescription, System.Boolean theWholeGraphIsUnderLayout)
		{
			// These defaults are overwritten at once by the arguments, so the argument values
			// always win.
			this.type = DEFAULT_DIAGRAM_TYPE;
			this.flag_for_inverse_hierarchy = false;
			this.flag_for_whole_graph_for_layout = false;
			this.type = type;
			this.flag_for_inverse_hierarchy = invertseHierarchyPrescription;
			this.flag_for_whole_graph_for_layout = theWholeGraphIsUnderLayout;
		}
		
		/**
		* Tells whether a diagram type is a valid one.
		*/
		public static System.Boolean typeIsValid(System.SByte type)
		{
			System.Boolean ret_val;
			
			// WRONG_TYPE is not counted as valid, although getName and getTypeForName both handle
			// it.
			if (type == ACTIVITY || type == CLASS || type == COLLABORATION || type == COMPONENT || type == DEPLOYMENT || type == SEQUENCE || type == STATE || type == USE_CASE)
			{
				ret_val = true;
			}
			else
			{
				ret_val = false;
			}
			
			return ret_val;
		}
		
		/**
		* Tells whether '<em>this</em>' instance is wrong type instance.
		*/
		public virtual System.Boolean isWrong()
		{
			// True only when the stored code equals WRONG_TYPE; other unknown codes give false.
			System.Boolean ret_val = (type == WRONG_TYPE?true:false);
			return ret_val;
		}
		
		/**
		* Getter for the type of this instance.
		* Remark:
		* ownership - client owns the result.
		*/
		public virtual System.SByte getType()
		{
			System.SByte ret_val = this.type;
			return ret_val;
		}
		
		/**
		* Getter for the flag for whether the whole graph is under layout.
		*/
		public virtual System.Boolean isTheWholeGraphUnderLayout()
		{
			System.Boolean ret_val = this.flag_for_whole_graph_for_layout;
			return ret_val;
		}
		
		/**
		* Getter for the flag for whether the invert hierarchy links prescription
		* for this type instance.
		*
		* Remark:
		* ownership - client owns the result.
		*/
		public virtual System.Boolean getInverseHierarchyPrescription()
		{
			System.Boolean ret_val = this.flag_for_inverse_hierarchy;
			return ret_val;
		}
		
		/**
		* Gives the name of a diagram type instance.
		* @param type the type for which the name to be searched.
		*/
		public static System.String getName(System.SByte type)
		{
            switch (type)
            {
                case ACTIVITY:
                    return ACTIVITY_NAME;
                case CLASS:
                    return CLASS_NAME;
                case COLLABORATION:
                    return COLLABORATION_NAME;
                case COMPONENT:
                    return COMPONENT_NAME;
                case DEPLOYMENT:
                    return DEPLOYMENT_NAME;
                case SEQUENCE:
                    return SEQUENCE_NAME;
                case STATE:
                    return STATE_NAME;
                case USE_CASE:
                    return USE_CASE_NAME;
                case WRONG_TYPE:
                    return WRONG_TYPE_NAME;
                default:
                    // Codes not listed above get this text, which getTypeForName does not map
                    // back.
                    return "unknown type";
            }
		}
		
		/**
		* Gets a type for a given name.
		*/
		public static System.SByte getTypeForName(System.String name)
		{
			System.SByte ret_val;
			
			// A null name maps to WRONG_TYPE rather than throwing.
			if (name == null)
			{
				ret_val = WRONG_TYPE;
			}
			else
			{
				// Matching is exact and case sensitive; for the use case kind the name is
				// "USECASE", without the underscore.
				if (name.Equals(ACTIVITY_NAME) == true)
				{
					ret_val = ACTIVITY;
				}
				else
				{
					if (name.Equals(CLASS_NAME) == true)
					{
						ret_val = CLASS;
					}
					else
					{
						if (name.Equals(COLLABORATION_NAME) == true)
						{
							ret_val = COLLABORATION;
						}
						else
						{
							if (name.Equals(COMPONENT_NAME) == true)
							{
								ret_val = COMPONENT;
							}
							else
							{
								if (name.Equals(DEPLOYMENT_NAME) == true)
								{
									ret_val = DEPLOYMENT;
								}
								else
								{
									if (name.Equals(SEQUENCE_NAME) == true)
									{
										ret_val = SEQUENCE;
									}
									else
									{
										if (name.Equals(STATE_NAME) == true)
										{
											ret_val = STATE;
										}
										else
										{
											if (name.Equals(USE_CASE_NAME) == true)
											{
												ret_val = USE_CASE;
											}
											else
											{
												// Any other name, "WRONG_TYPE" included, maps to
												// WRONG_TYPE.
												ret_val = WRONG_TYPE;
											}
										}
									}
								}
							}
						}
					}
				}
			}
			
			return ret_val;
		}
		
		/**
		* Gives the diagram type instance for a given type; the class diagram type
		* instance for an unknown type.
		*/
        public static DiagramType getDiagramType(System.SByte type)
        {
            switch (type)
            {
                case ACTIVITY:
                    return ACTIVITY_DIAGRAM_TYPE;
                case CLASS:
                    return CLASS_DIAGRAM_TYPE;
                case COLLABORATION:
                    return COLLABORATION_DIAGRAM_TYPE;
                case COMPONENT:
                    return COMPONENT_DIAGRAM_TYPE;
                case DEPLOYMENT:
                    return DEPLOYMENT_DIAGRAM_TYPE;
                case SEQUENCE:
                    return SEQUENCE_DIAGRAM_TYPE;
                case STATE:
                    return STATE_DIAGRAM_TYPE;
                case USE_CASE:
                    return USECASE_DIAGRAM_TYPE;
                // WRONG_TYPE and unknown codes fall back to the class diagram instance, so this
                // never returns a wrong type instance.
                default:
                    return CLASS_DIAGRAM_TYPE;
            }
        }

        public override bool Equals(object obj)
        {
            // Equality uses the type code alone; the two layout flags are ignored, so instances
            // differing only in flags are equal.
            if (obj == null || !(obj is DiagramType) || ((DiagramType)obj).getType() != this.type)
                return false;
            return true;
        }
        
        public override int GetHashCode()
        {
            // The hash is the type code, which keeps it in line with Equals.
            int ret_val = (int)this.type;
            return ret_val;
        }

        public override String ToString()
        {
            String ret_val = this.GetType().FullName + "@" + this.GetHashCode().ToString("x");
            return ret_val;
        }
		/**
		* The type of this instance.
		*/
		private System.SByte type;
		
		/**
		* The flag for whether the inverse order of the hierarchical links is used.
		*/
        private System.Boolean flag_for_inverse_hierarchy;
		/**
		* The flag for whether the whole layouted graph is under layout or not?
		*/
        private System.Boolean flag_for_whole_graph_for_layout;
	}
}
