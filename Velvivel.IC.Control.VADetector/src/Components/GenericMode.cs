/*
 * Base for mode descriptions: the allowed ranges and the default range.
 */
using System.Collections.Generic;

namespace Velvivel.IC.Control.VADetector.Components {
	public interface GenericMode {
		List<Range> getRanges();

		Range getDefaultRange();
	}
}
