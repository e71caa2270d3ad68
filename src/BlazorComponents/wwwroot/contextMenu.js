export function getBoundingClientRect(elementId) {
  return document.getElementById(elementId).getBoundingClientRect();
}
