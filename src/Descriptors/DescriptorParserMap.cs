/*
 * Pairs a tag name with the parser delegate that handles it; both are fixed when the map is built,
 * because the property setters are private.
 */
namespace TALVINIX.Shared.Language.Descriptors
{
	class DescriptorParserMap
	{
		private string						tagName;
		private DescriptorParserEventHandler	parserDelegate;

		public string						Tag
		{
			get { return this.tagName; }
			private set { this.tagName = value; }
		}
		public DescriptorParserEventHandler	Parser
		{
			get { return this.parserDelegate; }
			private set { this.parserDelegate = value; }
		}

		public DescriptorParserMap(string name, DescriptorParserEventHandler parser)
		{
			this.Tag	= name;
			this.Parser	= parser;
		}
	}
}
