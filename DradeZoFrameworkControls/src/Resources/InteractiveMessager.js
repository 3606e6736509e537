// Hints of DradeZo.Framework.Controls.InteractiveMessager. The page calls onControlFocus(input, messager)
// and onControlBlur(input, messager) from the input's onfocus and onblur. Focus shows the hint (the
// messager's Text). Blur runs the validators of the messager's control: when they pass the messager shows
// its ValidatorOkMessage, when one fails it hides so that the validator's own message shows. An empty
// input is checked only where the messager's IsValidEmpty is set; otherwise it shows the hint again.
function onControlFocus(control, messager) {
    messager.innerHTML = messager.getAttribute('message');
    messager.style.display = '';
}

function onControlBlur(control, messager) {
    if (control.value === '' && messager.getAttribute('validempty') !== 'true') {
        onControlFocus(control, messager);
        return;
    }
    var target = messager.getAttribute('controltomessage') || control.id;
    var valid = true;
    if (typeof (Page_Validators) !== 'undefined') {
        for (var i = 0; i < Page_Validators.length; i++) {
            var validator = Page_Validators[i];
            if (validator.controltovalidate === target) {
                valid = validator.evaluationfunction(validator) && valid;
            }
        }
    }
    if (valid) {
        messager.innerHTML = messager.getAttribute('okmessage');
        messager.style.display = '';
    } else {
        messager.style.display = 'none';
    }
}
