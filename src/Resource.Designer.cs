#pragma warning disable 1591

namespace MyBible {
	
	
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public class Resource {
		
		private Resource() {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public static void UpdateIdValues() {
			global::FacebookMonoDroid.Resource.String.library_name = global::MyBible.Resource.String.library_name;
		}
		
		public class Attribute {
			
			private Attribute() {
			}
		}
		
		public class Color {
			
			// aapt resource value: 0x7f050000
			public const int textbody = 2131034112;
			
			private Color() {
			}
		}
		
		public class Drawable {
			
			// aapt resource value: 0x7f020000
			public const int black_buttom = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int blue_buttom = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int f_logo = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int green_buttom = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int ic_action_bible = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int ic_launcher = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int Icon = 2130837510;
			
			// aapt resource value: 0x7f020007
			public const int LanSpinner = 2130837511;
			
			// aapt resource value: 0x7f020008
			public const int purble_buttom = 2130837512;
			
			// aapt resource value: 0x7f020009
			public const int red_buttom = 2130837513;
			
			// aapt resource value: 0x7f02000a
			public const int spinner = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int spinner_default_holo_dark = 2130837515;
			
			// aapt resource value: 0x7f02000c
			public const int spinner_default_holo_dark_lang = 2130837516;
			
			// aapt resource value: 0x7f02000d
			public const int spinner_disabled_holo_dark = 2130837517;
			
			// aapt resource value: 0x7f02000e
			public const int spinner_focused_holo_dark = 2130837518;
			
			// aapt resource value: 0x7f02000f
			public const int spinner_pressed_holo_dark = 2130837519;
			
			// aapt resource value: 0x7f020010
			public const int spinner_pressed_holo_dark_lang = 2130837520;
			
			// aapt resource value: 0x7f020011
			public const int yellow_buttom = 2130837521;
			
			private Drawable() {
			}
		}
		
		public class Id {
			
			// aapt resource value: 0x7f07000a
			public const int btnGetVerse = 2131165194;
			
			// aapt resource value: 0x7f070015
			public const int btnKeyword = 2131165205;
			
			// aapt resource value: 0x7f07000d
			public const int btnShare = 2131165197;
			
			// aapt resource value: 0x7f070011
			public const int buttonSearch = 2131165201;
			
			// aapt resource value: 0x7f070012
			public const int buttonSendText = 2131165202;
			
			// aapt resource value: 0x7f070014
			public const int editTextKeyword = 2131165204;
			
			// aapt resource value: 0x7f070001
			public const int linearLayout1 = 2131165185;
			
			// aapt resource value: 0x7f070010
			public const int linearLayout2 = 2131165200;
			
			// aapt resource value: 0x7f070016
			public const int linearLayoutFound = 2131165206;
			
			// aapt resource value: 0x7f070000
			public const int scrollView1 = 2131165184;
			
			// aapt resource value: 0x7f070005
			public const int spinnerBook = 2131165189;
			
			// aapt resource value: 0x7f070007
			public const int spinnerChapter = 2131165191;
			
			// aapt resource value: 0x7f070003
			public const int spinnerLanType = 2131165187;
			
			// aapt resource value: 0x7f070013
			public const int spinnerLanType2 = 2131165203;
			
			// aapt resource value: 0x7f070009
			public const int spinnerVerse = 2131165193;
			
			// aapt resource value: 0x7f070002
			public const int textView1 = 2131165186;
			
			// aapt resource value: 0x7f07000c
			public const int textView2 = 2131165196;
			
			// aapt resource value: 0x7f07000e
			public const int textView3 = 2131165198;
			
			// aapt resource value: 0x7f070004
			public const int textViewBook = 2131165188;
			
			// aapt resource value: 0x7f070006
			public const int textViewChapter = 2131165190;
			
			// aapt resource value: 0x7f07000b
			public const int textViewTexto = 2131165195;
			
			// aapt resource value: 0x7f070008
			public const int textViewVerse = 2131165192;
			
			// aapt resource value: 0x7f07000f
			public const int txtUserName = 2131165199;
			
			private Id() {
			}
		}
		
		public class Layout {
			
			// aapt resource value: 0x7f030000
			public const int Main = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int SearchByKeyWord = 2130903041;
			
			private Layout() {
			}
		}
		
		public class String {
			
			// aapt resource value: 0x7f040002
			public const int ApplicationName = 2130968578;
			
			// aapt resource value: 0x7f040006
			public const int getKeyword = 2130968582;
			
			// aapt resource value: 0x7f040005
			public const int getTexto = 2130968581;
			
			// aapt resource value: 0x7f040000
			public const int library_name = 2130968576;
			
			// aapt resource value: 0x7f040001
			public const int myPrompt = 2130968577;
			
			// aapt resource value: 0x7f040003
			public const int myPromptChapter = 2130968579;
			
			// aapt resource value: 0x7f040007
			public const int myPromptLang = 2130968583;
			
			// aapt resource value: 0x7f040004
			public const int myPromptVerse = 2130968580;
			
			private String() {
			}
		}
		
		public class Style {
			
			// aapt resource value: 0x7f060000
			public const int ButtonText = 2131099648;
			
			private Style() {
			}
		}
	}
}
#pragma warning restore 1591
