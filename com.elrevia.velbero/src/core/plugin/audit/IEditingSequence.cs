using System;
using vjally.posix;
using System.Runtime.InteropServices;
using System.Security;
using com.ms.vjcor;
using com.ms.vjsharp;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.core.plugin.audit
{
	using AutoBoxing = System.Object;
	using AutoUnboxing = System.Object;
	/**
	* An editing sequence defines a range (start to end offset positions) and modification
	* to edit (input) source code.  The editing requests are to be sorted in the descending order
	* of the start offset.  Editing will proceed from the end of input to the beginning of
	* the input.  Overlapping edits are not allowed.  Any edits that overlap with a previous edit
	* will fail (but possibly stop editing all together).
	*
	* In the case of insert and replace operations, the changes are inserted
	* before the given start offset.  This is done in order to allow multiple
	* adjascent inserts to occur 'in order' before the given start offset.
	*
	* The system sets up a table of the returned editing sequences to make
	* sure that total offset for every modification is within the range of the input text
	* for the editing sequence.
	*/
	public interface IEditingSequence
	{
	
		/// Operation to insert text
		public const int OP_INSERT = 0;
	
		/// Operation to remove text
		public const int OP_REMOVE = 1;
		
		/// Operation to comment text
		public const int OP_COMMENT = 2;
	
		/// Returns the end offset as is defined at creation.
		int getEndOffset();
	
		/// Returns the operation type.
		int getOperation();
	
		/// Returns the start offset.
		int getStartOffset();
	
		/// The text will be inserted at the given offset.
		System.String getText();
	}

}
