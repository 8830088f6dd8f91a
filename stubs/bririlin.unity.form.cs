// Stand-in for the framework's form stack (bririlin.unity.form).
using System.Collections.Generic;
using bririlin.unity.ui;
namespace bririlin.unity.form {
	public abstract class FormBase {
		public abstract int GetId();
		public virtual bool Update() { return true; }
		public virtual void Draw(Graphics g) { }
	}
	public class FormManager {
		private static FormManager instance_ = new FormManager();
		private readonly List<FormBase> forms_ = new List<FormBase>();
		public Graphics graphics_ = new Graphics();
		public static FormManager GetInstance() { return instance_; }
		public int Count() { return forms_.Count; }
		public FormBase GetForm(int i) { return forms_[i]; }
		public bool Push(FormBase form) { forms_.Add(form); return true; }
		public bool Pop() {
			if(forms_.Count > 0) forms_.RemoveAt(forms_.Count - 1);
			return true;
		}
		public bool Remove(FormBase form) { return forms_.Remove(form); }
		public FormBase GetTopForm() { return forms_.Count == 0 ? null : forms_[forms_.Count - 1]; }
		/// <summary>Replaces the bottom form with form and clears the others.</summary>
		public bool ChangeCurrentForm(FormBase form, bool keep) {
			forms_.Clear();
			forms_.Add(form);
			return true;
		}
		public bool RemoveAllForms() { forms_.Clear(); return true; }
		public void DrawAllForms() {
			foreach(FormBase f in forms_.ToArray()) f.Draw(graphics_);
		}
	}
}
