export function getIJSObjectReference(element) {
  return element;
}

export function getContentElementReference(element) {
  return element.innerHTML;
}

export function setContentElementReference(element, content) {
  element.innerHTML = content;
}
