/*
 * The result of a layout: a bool result, iterators over vertex and edge infos, and change flags
 * named as in ManagerResponse, which can be attached through setManagerResponse.
 */
using System;
using ManagerResponse = com.tormera.modules.nlayout.algorithm.ManagerResponse;

namespace com.tormera.modules.nlayout.@event
{
	public interface LayoutResponse
	{
		void setManagerResponse(ManagerResponse managerResponse);
		bool getResult();
		void setResult(bool doLayoutResult);
		java.util.Iterator getVerticesInfos();
		java.util.Iterator getEdgesInfos();
		bool wereVertexPositionsChanged();
		bool wereVertexSizesChanged();
		bool wereEdgeStructuresChanged();
	}
}
